using CWBaseDefinitions;
using CWGenericBase;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.Printing
{
    /// <summary>
    /// Leaf of a print tree: one variable of the business object with its label and value text.
    /// </summary>
    [ComVisible(false)]
    public class PrintVariable : PrintBase
    {
        private ObjectChanged m_PreparePrint;

        /// <summary>
        /// prepareprint (may be null) is called with the variable just before it is printed, so
        /// the business object can fill in a value made for printing.
        /// </summary>
        public PrintVariable(CWGenericBase.CWTracer tracer, string variableid, string labelvariableid, bool usehandlingforvalitiy, ObjectChanged prepareprint)
            : base(tracer, enumPrintNodeType.Variable, variableid, labelvariableid, usehandlingforvalitiy)
        {
            m_PreparePrint = prepareprint;
        }

        public PrintVariable(CWGenericBase.CWTracer tracer, string variableid, CWBaseDefinitions.DATASET dataset, string labelvariableid, bool usehandlingforvalitiy, ObjectChanged prepareprint)
            : base(tracer, enumPrintNodeType.Variable, variableid, dataset, labelvariableid, usehandlingforvalitiy)
        {
            m_PreparePrint = prepareprint;
        }

        /// <summary>
        /// Produces &lt;DocumentVariable fdt:name="label"&gt;value&lt;/DocumentVariable&gt;. The label
        /// comes from LabelVariableId; an integer value with an enumeration text prints that text.
        /// A variable that is not valid (or, with UseHandlingForValidity, is invisible) or does not
        /// exist prints nothing.
        /// </summary>
        public override string GetPrintXml(CWBaseDTM dtm)
        {
            string xmlpinfo = "";
            CWGenericDataType pObj = dtm.BOModule.GetObject(this.Dataset, dtm.BOModule.GetIdByName(this.Dataset, this.VariableId));
            if (pObj != null)
            {
                if (m_PreparePrint != null)
                {
                    m_PreparePrint(pObj);
                }
                bool valid = this.UseHandlingForValidity ? (pObj.Handling != HANDLING.HANDLING_INVISIBLE) : pObj.Validity;
                if (valid)
                {
                    string valuetext = "";
                    if (pObj.DataType == DATATYPES.CW_PARAM_INT)
                    {
                        valuetext = dtm.Resource.GetResourceEnumItem(this.VariableId, pObj.Int);
                    }
                    if (string.IsNullOrEmpty(valuetext))
                    {
                        valuetext = pObj.String;
                    }
                    xmlpinfo = "<DocumentVariable fdt:name=\"" + BaseFunctions.XmlEscapeString(dtm.Resource.GetResourceLabel(this.LabelVariableId)) + "\">"
                        + BaseFunctions.XmlEscapeString(valuetext) + "</DocumentVariable>";
                }
            }
            return xmlpinfo;
        }
    }
}
