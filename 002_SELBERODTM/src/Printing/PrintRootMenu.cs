using CWGenericBase;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.Printing
{
    /// <summary>
    /// Top node of a print tree: the business object keeps it under its VariableId, and the DTM
    /// returns its XML as the FDT documentation.
    /// </summary>
    [ComVisible(false)]
    public class PrintRootMenu : PrintMenu
    {
        public PrintRootMenu(CWGenericBase.CWTracer tracer, string variableid)
            : base(tracer, enumPrintNodeType.RootMenu, variableid)
        { }

        /// <summary>
        /// The whole documentation: the menu tree inside an FDT document that declares the
        /// default and the fdt namespace.
        /// </summary>
        public override string GetPrintXml(CWBaseDTM dtm)
        {
            return "<FDT xmlns=\"x-schema:DTMDocumentationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\"><DtmDocumentation>"
                + base.GetPrintXml(dtm)
                + "</DtmDocumentation></FDT>";
        }
    }
}
