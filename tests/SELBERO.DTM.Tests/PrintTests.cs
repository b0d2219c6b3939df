using System.Xml;
using Xunit;

namespace SELBERO.DTM.Tests
{
    public class PrintTests
    {
        [Fact]
        public void PrintXmlHoldsValidVariablesOnly()
        {
            TestDtm dtm = TestDtm.Create();

            string xml = dtm.Bo.GetPrintMenu(Var.MenuParameter.ToString()).GetPrintXml(dtm);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            // XPath needs a prefix to match elements in a default namespace, so "x" is bound to
            // the root element's namespace.
            ns.AddNamespace("x", doc.DocumentElement.NamespaceURI);
            XmlNodeList vars = doc.SelectNodes("/x:FDT/x:DtmDocumentation/x:DocumentVariables/x:DocumentVariable", ns);
            // Only VarPort is expected, with its initial value 80. VarHidden was added with its
            // flags false and is left out.
            Assert.Equal(1, vars.Count);
            Assert.Equal("80", vars[0].InnerText);
        }
    }
}
