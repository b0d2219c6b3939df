using System.Xml;

namespace SELBERO.GraphicEditor
{
    /// <summary>
    /// An editor object that writes itself as XML.
    /// </summary>
    public interface ISerialize
    {
        void GetObjectData(XmlWriter wr);
        void AfterSerializedIn();
    }
}
