/*
 * Declares an action contract with two Execute overloads that both take the same preprocessor
 * settings object.
 */
using System.Collections.Generic;

namespace SBRMapping {
    public interface BaseAction {
        void Execute(MappingPreProcessorSetting config, string mainForm, string schedule, List<MappingHelper.ElsData> allElsElements, List<MappingHelper.ElsData> scheduleElsElements);
        /// <summary>
        /// Unlike the void overload, this one returns its result as a string list.
        /// </summary>
        List<string> Execute(MappingPreProcessorSetting config, List<string> elsData);
    }


}
