// A small replacement of the LINQtoCSV package, which no registry serves here: only the members
// that SBRMapping calls.
using System;

namespace LINQtoCSV
{
    /// <summary>
    /// Names the CSV column whose value fills the property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CsvColumnAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
