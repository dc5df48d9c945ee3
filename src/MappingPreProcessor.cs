using System;
using System.Collections.Generic;

namespace SBRMapping
{
    /// <summary>
    /// Runs the pre-processing steps that the library's caller adds, in the order added, on the
    /// lodgment lines that ReadElsData reads and on the records that PopulateRequest maps.
    /// </summary>
    public class MappingPreProcessor
    {
        public static MappingPreProcessor Instance { get; } = new MappingPreProcessor();

        private readonly List<Tuple<BaseAction, MappingPreProcessorSetting>> actions = new List<Tuple<BaseAction, MappingPreProcessorSetting>>();

        public void AddAction(BaseAction action, MappingPreProcessorSetting setting)
        {
            actions.Add(Tuple.Create(action, setting));
        }

        /// <summary>
        /// Each step gets the previous step's result; the last result is returned.
        /// </summary>
        public List<string> ProceedElsContent(List<string> elsData)
        {
            foreach (var action in actions)
            {
                elsData = action.Item1.Execute(action.Item2, elsData);
            }
            return elsData;
        }

        public void ProceedElsElements(string mainFormType, string schedule, List<MappingHelper.ElsData> allElsElements, List<MappingHelper.ElsData> scheduleElsElements)
        {
            foreach (var action in actions)
            {
                action.Item1.Execute(action.Item2, mainFormType, schedule, allElsElements, scheduleElsElements);
            }
        }
    }
}
