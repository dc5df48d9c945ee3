// A small replacement of the LINQtoCSV package, which no registry serves here: only the members
// that SBRMapping calls. The CSV text is parsed by the CsvHelper package.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using CsvHelper;
using CsvHelper.Configuration;

namespace LINQtoCSV
{
    /// <summary>
    /// Reads CSV rows into objects. The first line holds the column names, and each field fills
    /// the property whose CsvColumn name equals its column's name.
    /// </summary>
    public class CsvContext
    {
        public IEnumerable<T> Read<T>(string fileName, CsvFileDescription fileDescription) where T : class, new()
        {
            using (var reader = new StreamReader(fileName))
            {
                return Read<T>(reader, fileDescription);
            }
        }

        public IEnumerable<T> Read<T>(StreamReader stream, CsvFileDescription fileDescription) where T : class, new()
        {
            var items = new List<T>();
            var configuration = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = fileDescription.SeparatorChar.ToString()
            };
            var columnProperties = typeof(T).GetProperties()
                .Select(p => new { Property = p, Column = p.GetCustomAttribute<CsvColumnAttribute>() })
                .Where(p => p.Column != null)
                .ToDictionary(p => p.Column.Name, p => p.Property);

            using (var parser = new CsvParser(stream, configuration))
            {
                List<PropertyInfo> properties = null;
                while (parser.Read())
                {
                    var fields = ReadFields(parser, fileDescription);
                    if (properties == null)
                    {
                        properties = new List<PropertyInfo>();
                        foreach (var sColumnName in fields)
                        {
                            columnProperties.TryGetValue(sColumnName, out var property);
                            if (property == null && !fileDescription.IgnoreUnknownColumns)
                            {
                                throw new InvalidDataException("Unknown column '" + sColumnName + "'.");
                            }
                            properties.Add(property);
                        }
                        continue;
                    }

                    if (fields.Count > properties.Count)
                    {
                        throw new InvalidDataException("Line " + parser.Row + " has more fields than columns.");
                    }
                    var item = new T();
                    for (var iIndex = 0; iIndex < fields.Count; iIndex++)
                    {
                        properties[iIndex]?.SetValue(item, fields[iIndex]);
                    }
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// The fields of the current line, less the empty one that a trailing separator makes when
        /// the description ignores it.
        /// </summary>
        private static List<string> ReadFields(CsvParser parser, CsvFileDescription fileDescription)
        {
            var fields = parser.Record.ToList();
            if (fileDescription.IgnoreTrailingSeparatorChar && fields.Count > 1 &&
                parser.RawRecord.TrimEnd('\r', '\n').EndsWith(fileDescription.SeparatorChar))
            {
                fields.RemoveAt(fields.Count - 1);
            }
            return fields;
        }
    }
}
