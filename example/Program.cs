/*
 * Turns one lodgment file into SBR requests and writes each as XML to the console: the main form,
 * then one request per schedule that GetScheduleList finds. One MappingHelper serves every call,
 * and requestType passes by reference from each PopulateRequest call into the next.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SBRLibrary;
using SBRMapping;

namespace Example
{
    /// <summary>
    /// Builds the SBR requests of one ELS lodgment file, the main form and then each schedule, and
    /// prints them as XML. Usage: Example file.els agentAbn requestType
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var sData = File.ReadAllText(args[0]);
            var sAbn = args[1];
            var requestType = args[2];
            var mappingHelper = new MappingHelper();

            // Position 0 with no schedule tag and no template name asks for the main form.
            var dataObject = mappingHelper.MappingHelperService.PopulateRequest(0, null, sData, sAbn, ref requestType, null, -1, out _);
            Print("Main form", dataObject);

            var scheduleList = mappingHelper.GetScheduleList(sData);
            // GetScheduleList also lists the closing ZZZ tag as its last entry, as ElsReadingTests
            // shows, and this bound leaves it out; a record without schedules gives an empty list
            // and no pass.
            for (var iIndex = 0; iIndex < scheduleList.Count - 1; iIndex++)
            {
                var schedule = scheduleList[iIndex];
                // Substring(3) drops the XXX prefix, so XXXI gives I, which names the IDS
                // template.
                var sTemplateName = MappingHelperService.GetScheduleType(schedule.Item2.Substring(3), out _, null);
                dataObject = mappingHelper.MappingHelperService.PopulateRequest(schedule.Item1, schedule.Item2, sData, sAbn, ref requestType, sTemplateName, -1, out _);
                Print("Schedule " + schedule.Item2 + " (" + sTemplateName + ")", dataObject);
            }
        }

        private static void Print(string sSection, DataObject dataObject)
        {
            if (dataObject == null)
            {
                Console.WriteLine(sSection + ": no template");
                return;
            }
            Console.WriteLine(sSection + ":");
            new XmlSerializer(typeof(DataObject)).Serialize(Console.Out, dataObject);
            Console.WriteLine();
        }
    }
}
