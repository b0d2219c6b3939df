// Stands in for GenericSDKLabelModule.dll of the third-party DTM SDK (type
// CodeWrights.SDKModule.LabelModule.LabelModuleBase), which 002 DTMStaticHelpers.LoadLabelModule
// loads by file name and starts through the "SDKManager" component. It gives label module observers
// the texts of a variable from the DTM's own language data (its PacResource, DIANAVLOC.XML): the
// wording, the tooltip (the wording of a Tooltip* variable) and the conversion table of an
// enumeration.
using CWGenericBase;
using CWGenericSDKModule;

namespace CodeWrights.SDKModule.LabelModule
{
	public class LabelModuleBase : IXPLabelModule
	{
		public string GetText(CWBaseDTM dtm, string scope, string variableName, enumLabelModuleObserverType type)
		{
			if (type == enumLabelModuleObserverType.Observer_ConversionTable)
				return dtm.Resource.GetConversionTable(scope, variableName);
			return dtm.Resource.GetResourceLabel(scope, variableName);
		}
	}
}
