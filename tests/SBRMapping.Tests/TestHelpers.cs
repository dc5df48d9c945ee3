using System.Collections.Generic;
using System.Linq;
using SBRLibrary;
using SBRMapping;
using Xunit;

// MappingPreProcessor.Instance is shared by the whole run, and one test adds a step to it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SBRMapping.Tests
{
    /// <summary>
    /// Builds ELS records and reads the requests that PopulateRequest makes of them.
    /// </summary>
    internal static class TestHelpers
    {
        public const string CtrNamespace = "{http://sbr.gov.au/ato/ctr}";

        /// <summary>
        /// The lines of a 2018 company return that every company test starts from.
        /// </summary>
        public static readonly string[] CompanyLines =
        {
            "AWREC", "ABB2018", "AAE12345678", "TFN123456789", "EBNExample Pty Ltd", "ABN51824753556"
        };

        public static string Record(IEnumerable<string> lines)
        {
            return "^" + string.Join("^", lines) + "^ZZZ";
        }

        public static string CompanyRecord(params string[] extraLines)
        {
            return Record(CompanyLines.Concat(extraLines));
        }

        /// <summary>
        /// The main form's request, built by a new MappingHelper as a caller would.
        /// </summary>
        public static DataObject Populate(string sData, string requestType = "Prelodge")
        {
            return new MappingHelper().MappingHelperService.PopulateRequest(0, null, sData, "12345678901", ref requestType, null, -1, out _);
        }

        /// <summary>
        /// The values of the items with that element name, in request order.
        /// </summary>
        public static List<string> Values(DataObject dataObject, string sUniqueId)
        {
            return dataObject.ItemList.Where(i => i.UniqueID == sUniqueId).Select(i => i.DataValue).ToList();
        }

        /// <summary>
        /// The single value of an element, named in the company return's namespace unless
        /// inCompanyNamespace is false.
        /// </summary>
        public static string Value(DataObject dataObject, string sName, bool inCompanyNamespace = true)
        {
            return Values(dataObject, (inCompanyNamespace ? CtrNamespace : "") + sName).SingleOrDefault();
        }
    }
}
