// Stand-in for the FDT 1.2 interop assembly (namespace Jigfdt.Fdt100): interfaces only,
// with the members that the DTMs and the frame stand-in call.
namespace Jigfdt.Fdt100
{
    public interface IFdtContainer
    {
    }

    public interface IFdtCommunicationEvents
    {
    }

    public interface IDtm
    {
        bool SetLanguage(int languageId);
    }

    public interface IDtm2
    {
        bool Environment2(string systemTag, IFdtContainer container, string frameInfo);
        bool SetSystemGuiLabel(string systemGuiLabel);
    }

    public interface IDtmInformation2
    {
        string GetDeviceIdentificationInformation(string request, string protocolId);
    }
}
