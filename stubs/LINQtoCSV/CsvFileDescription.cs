// A small replacement of the LINQtoCSV package, which no registry serves here: only the members
// that SBRMapping calls.
namespace LINQtoCSV
{
    /// <summary>
    /// How a CSV text is laid out.
    /// </summary>
    public class CsvFileDescription
    {
        public char SeparatorChar { get; set; } = ',';

        public bool FirstLineHasColumnNames { get; set; }

        /// <summary>
        /// A column that no property names is skipped rather than refused.
        /// </summary>
        public bool IgnoreUnknownColumns { get; set; }

        /// <summary>
        /// A separator at the end of a line does not start one more field.
        /// </summary>
        public bool IgnoreTrailingSeparatorChar { get; set; }
    }
}
