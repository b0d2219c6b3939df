/*
 * Tree of print nodes that render themselves as XML fragments for a DTM's document output.
 * PrintBase holds a node's variable id, label id, node type, dataset and validity flag, all fixed
 * at construction, and leaves the rendering to subclasses. PrintMenu is the composite node: it
 * keeps child nodes in insertion order, wraps their concatenated fragments in a DocumentVariables
 * element named by its resource label, and disposes them along with itself.
 */
using System.Collections;
using CWBaseDefinitions;
using CWGenericBase;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.Printing
{
    [ComVisible(false)]
    public abstract class PrintBase : SELBERO.DTM.General.BaseClass
    {
        private enumPrintNodeType m_PrintNodeType = enumPrintNodeType.Leaf;
        private string m_VariableId ="";
        private string m_LabelVariableId = "";
        private CWBaseDefinitions.DATASET m_Dataset = CWBaseDefinitions.DATASET.COMPACTDATASET;

        private bool m_UseHandlingForValidity = false;


        internal PrintBase(CWGenericBase.CWTracer tracer,enumPrintNodeType printnodetype,string variableid, string labelvariableid = "", bool usehandlingforvalitiy = false)
            :base(tracer)
        {
            this.m_VariableId = variableid;
            // A null or empty label id falls back to the variable id.
            if (string.IsNullOrEmpty(labelvariableid))
            {
                m_LabelVariableId = variableid;
            }
            else
            {
                m_LabelVariableId = labelvariableid;
            }
            
            this.m_PrintNodeType = printnodetype;
            this.m_UseHandlingForValidity = usehandlingforvalitiy;
        }

        /// <summary>
        /// Same as the other constructor plus an explicit dataset; without it, the node uses
        /// COMPACTDATASET.
        /// </summary>
        internal PrintBase(CWGenericBase.CWTracer tracer, enumPrintNodeType printnodetype, string variableid, CWBaseDefinitions.DATASET dataset, string labelvariableid = "", bool usehandlingforvalitiy = false)
            :this(tracer,printnodetype,variableid,labelvariableid,usehandlingforvalitiy)
        {
            this.m_Dataset = dataset;
        }
       
        protected override bool Dispose(bool disposing)
        {
            return true;
        }

        public string VariableId
        {
            get { return this.m_VariableId; }
        }

        public string LabelVariableId
        {
            get { return this.m_LabelVariableId; }
        }

        public enumPrintNodeType PrintNodeType 
        {
            get {return this.m_PrintNodeType; }
        }

        public DATASET Dataset
        {
            get { return this.m_Dataset; }
        }

        public bool UseHandlingForValidity
        {
            get { return this.m_UseHandlingForValidity; }
        }
     
        /// <summary>
        /// Returns this node's XML fragment, using the given DTM for label lookup.
        /// </summary>
        public abstract string GetPrintXml(CWBaseDTM dtm);

    }

    [ComVisible(false)]
    public class PrintMenu : PrintBase
    {

        /// <summary>
        /// Children as PrintBase objects; GetPrintXml emits them in the order AddSubNode received
        /// them.
        /// </summary>
        private System.Collections.ArrayList m_SubNodes = new System.Collections.ArrayList();

        public PrintMenu(CWGenericBase.CWTracer tracer, string variableid)
            : base(tracer, enumPrintNodeType.Menu, variableid,"",false)
        { }

        /// <summary>
        /// Lets derived menu-like nodes choose their own node type instead of Menu.
        /// </summary>
        protected PrintMenu(CWGenericBase.CWTracer tracer, enumPrintNodeType printnodetype, string variableid)
            : base(tracer, printnodetype, variableid, "", false)
        { }

        protected override bool Dispose(bool disposing)
        {
            // Children are disposed only when disposing is true, but the list is dropped in both
            // cases, so AddSubNode and GetPrintXml fail with a null reference afterwards.
            if (disposing && m_SubNodes != null)
            {
                PrintBase pb;
                for (int i=0; i<m_SubNodes.Count;i++)
                {
                    pb = m_SubNodes[i] as PrintBase;
                    pb.Dispose();
                }
            }
            m_SubNodes = null;
            return true;
        }

        public void AddSubNode(PrintBase node)
        {
            m_SubNodes.Add(node);
        }

        protected System.Collections.ArrayList SubNodes
        {
            get { return m_SubNodes; }
        }


        public override string GetPrintXml(CWBaseDTM dtm)
        {
            string xmlpinfo = "";
            PrintBase pb;
            // The label is looked up by VariableId and XML-escaped for the attribute. The fdt
            // prefix is not declared in this fragment, so it is only well-formed inside an element
            // that declares it.
            xmlpinfo = "<DocumentVariables fdt:name=\"" + CWBaseDefinitions.BaseFunctions.XmlEscapeString(dtm.Resource.GetResourceLabel(this.VariableId)) + "\">";
            for (int i = 0; i < this.SubNodes.Count; i++ )
            {
                pb = this.SubNodes[i] as PrintBase;
                // Each child renders itself recursively, so nested menus produce nested
                // DocumentVariables elements.
                xmlpinfo = xmlpinfo + pb.GetPrintXml(dtm);
            }
            xmlpinfo = xmlpinfo + "</DocumentVariables>";
            return xmlpinfo;
        }
 
    }
}
