/*
 * Loads an XmlDocument from a path, throwing FileNotFoundException with the path in the message
 * when the file is missing, and saves an XElement to a path. Saving a null element does nothing.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace SmartSwitchApp.Core.Utils;

public static class XmlUtil
{
    public static XmlDocument LoadXML(string path)
    {
        if (!File.Exists(path))
            throw new FileNotFoundException($"{path} is not found");
        var xdoc = new XmlDocument();
        xdoc.Load(path);
        return xdoc;
    }

    public static void SaveXML(XElement element, string path)
    {
        element?.Save(path);
    }
}
