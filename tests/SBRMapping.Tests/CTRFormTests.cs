/*
 * Checks that CTRForm.GetResource returns the CTR pre-lodge template as XML text that
 * XmlSerializer reads into a FormObject of form type CTR with items TFN, EBN and ABN in that
 * order.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SBRLibrary;
using Xunit;

namespace SBRMapping.Tests
{
    public class CTRFormTests
    {
        [Fact]
        public void GetResource_ReturnsThePreLodgeTemplate()
        {
            var template = new CTRForm().GetResource("CTR-PreLodge.xml");

            var formObject = (FormObject)new XmlSerializer(typeof(FormObject)).Deserialize(new StringReader(template.ToString()));
            Assert.Equal("CTR", formObject.FormType);
            Assert.Equal(new[] { "TFN", "EBN", "ABN" }, formObject.ItemList.Select(i => i.ELS));
        }
    }
}
