/*
 * Stores string, number and bool settings as child elements of a userDefaultRoot element, in an
 * XML file whose path is built from Application.identifier. Each set reads the whole file, updates
 * or appends the element named by the key, and writes the file back. Each get reads the file
 * again. getValue signals a missing value by throwing, and every typed getter turns that, or a
 * parse failure, into its default value.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Text;

public class UserDefault
{

	private static UserDefault _instance;

	/// <summary>
	/// Lazily creates the single instance. The instance holds no values of its own, because the
	/// file is the only store.
	/// </summary>
	public static UserDefault shared()
	{
		if (_instance == null)
		{
			_instance = new UserDefault();
		}
		return _instance;
	}

	private void setValue(string key, string value)
	{
		XmlDocument xmlDoc = new XmlDocument();
		string xmlPath = "data/data/" + UnityEngine.Application.identifier + "/files/UserDefault.xml";
        // The first write creates the file with an empty root element, written as indented UTF-8
        // without a byte-order mark.
        if (!File.Exists(xmlPath))
        {
            // 文件不存在， 创建文件
            XElement newRoot = new XElement("userDefaultRoot");
            XmlWriterSettings setting = new XmlWriterSettings();
            setting.Encoding = new UTF8Encoding(false);
            setting.Indent = true;
            XmlWriter xw = XmlWriter.Create(xmlPath, setting);
            newRoot.Save(xw);
            xw.Flush();
            xw.Close();
        }

        // Any failure from here through the save is swallowed, so the value is not stored and the
        // caller is not told.
        try
        {
            xmlDoc.Load(xmlPath);
            var rootElement = xmlDoc.DocumentElement;
            // The key is used as an XPath relative to the root, so a plain name like "score"
            // matches <score>. It must also be a valid element name for CreateNode.
            var node = rootElement.SelectSingleNode(key);

            if (node!=null)
            {
                node.InnerText = value;
            }
            else
            {
                XmlNode newElem = xmlDoc.CreateNode("element", key, string.Empty);
                newElem.InnerText = value;
                rootElement.AppendChild(newElem);
            }
            xmlDoc.Save(xmlPath);
        }
        catch (Exception ex)
        {
        }
    }

    private string getValue(string key)
    {
        XmlDocument xmlDoc = new XmlDocument();
        string xmlPath = "data/data/" + UnityEngine.Application.identifier + "/files/UserDefault.xml";

        try
        {
            
            xmlDoc.Load(xmlPath);
            var rootElement = xmlDoc.DocumentElement;
            var node = rootElement.SelectSingleNode(key);

            if (node != null)
            {
                return node.InnerText;
            }
        }
        catch (Exception ex)
        {
        }

        // Reached when the key is absent or the file cannot be loaded or parsed.
        throw new Exception("not found");
    }

    public bool getBoolForKey(string pKey, bool defaultValue)
    {
        try
        {
            string kStrData = getValue(pKey);
            // Convert.ToBoolean accepts "True" and "False" in any case, which matches what
            // setBoolForKey writes through Convert.ToString.
            return Convert.ToBoolean(kStrData);
        }
        catch (Exception ex)
        {
        }
        return defaultValue;
    }

    public int getIntegerForKey(string pKey, int defaultValue)
    {
        try
        {
            string kStrData = getValue(pKey);
            return Convert.ToInt32(kStrData);
        }
        catch (Exception ex)
        {
        }

        return defaultValue;
    }

    public float getFloatForKey(string pKey, float defaultValue)
    {
        try
        {
            string kStrData = getValue(pKey);
            // Parsing uses the current culture, just as Convert.ToString does in setFloatForKey.
            return Convert.ToSingle(kStrData);
        }
        catch (Exception ex)
        {
        }
        
        return defaultValue;
    }

    public double getDoubleForKey(string pKey, double defaultValue)
    {
        try
        {
            string kStrData = getValue(pKey);
            return Convert.ToDouble(kStrData);
        }
        catch (Exception ex)
        {
        }

        return defaultValue;
    }

    public string getStringForKey(string pKey, string defaultValue)
    {
        try
        {
            return getValue(pKey);
        }
        catch (Exception ex)
        {
        }

        return defaultValue;
    }

    public void setBoolForKey(string pKey, bool value)
    {
        setValue(pKey, Convert.ToString(value));
    }

    public void setIntegerForKey(string pKey, int value)
    {
        // Example: setIntegerForKey("score", 42) stores <score>42</score>.
        // getIntegerForKey("score", 0) then returns 42, or 0 if the element is missing.
        setValue(pKey, Convert.ToString(value));
    }

    public void setFloatForKey(string pKey, float value)
    {
        setValue(pKey, Convert.ToString(value));
    }

    public void setDoubleForKey(string pKey, double value)
    {
        setValue(pKey, Convert.ToString(value));
    }

    public void setStringForKey(string pKey, string value)
    {
        setValue(pKey, Convert.ToString(value));
    }
}
