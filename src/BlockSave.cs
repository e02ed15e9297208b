/*
 * Saves the children of a block GameObject to an XML file named after the object under
 * Application.dataPath/Saves/Blocks when the component is destroyed, and rebuilds them from that
 * file when it is enabled. OnDestroy writes one obj element per direct child. Each holds the
 * child's name without "(Clone)" and its world and local positions as three float elements each.
 * OnEnable walks the file and hands each name to XmlReadObject, which loads a prefab of that name
 * from Resources or reuses a matching child, then reads positions. The result is reparented under
 * this block.
 */
using UnityEngine;
using System.Xml;
using System.Xml.XPath;
using System;
using System.IO;
using System.Collections.Generic;

public class BlockSave : MonoBehaviour {
	
	static Dictionary<string,int> dc;

	void OnEnable()
	{
	    XmlReader xr = null;
	    try
	    {
	        // A missing file throws and is logged below.
	        xr = XmlReader.Create(Application.dataPath + "/Saves/Blocks/" + gameObject.name + ".xml");
	        xr.Read();//Go to SaveBlock
	        xr.Read();//Go to NodeElement
	        // Each pass skips end tags and whitespace; on any other node the next two reads are
	        // expected to land on the object's name text, so the walk relies on the exact layout
	        // XmlStoreObject writes.
	        while (xr.Read())
	        {
	            if (xr.NodeType == XmlNodeType.EndElement || xr.NodeType == XmlNodeType.Whitespace)
	            {
	                continue;
	            }

	            xr.Read();//Go to NodeElement
	            xr.Read();//Go to objectName
						
	            GameObject go;
	            // The name is the text of the string element, already stripped of "(Clone)" when
	            // saved.
	            string name = xr.Value;
	            go = XmlReadObject(xr, name);
	            // XmlReadObject returns null when no prefab matches or reading fails, so such
	            // entries are not parented.
	            if (go)
	            {
	                go.transform.parent = gameObject.transform;
	            }
	        }
			
	       xr.Close();
	    }
	    catch (Exception e)
	    {
	       // Children read before a failure stay parented; the rest of the file is not read.
	       Debug.Log("Exception (" + gameObject.name + ")" + e.ToString());
	    }
	    finally
	    {
	        // A file that fails to read is closed too.
	        if (xr != null) xr.Close();
	    }
	}
	
	void OnDestroy()
	{
	    try
	    {
	        // The directory is created first so the first save of a block does not fail on a
	        // missing folder.
	        Directory.CreateDirectory(Application.dataPath + "/Saves/Blocks/");
	        XmlWriter xw = XmlWriter.Create(Application.dataPath + "/Saves/Blocks/" + gameObject.name + ".xml");
	        try
	        {
	            xw.WriteStartElement("block");
							// Only direct children get entries; deeper descendants are not written
							// separately.
							foreach(Transform child in gameObject.transform)
							{
								string name = EraseCloneSuffix(child.gameObject.name);
								XmlStoreObject(xw, name, child.gameObject);
							}
							xw.WriteEndElement();
	        }
	        catch (Exception ) { }
	        xw.WriteEndDocument();
	        xw.Close();
	    }
	    catch (Exception e)
	    {
	        Debug.Log("Exception (" + gameObject.name + ")" + e.ToString());
	    }
	}
	
	/// <summary>
	/// Drops the seven characters of a trailing "(Clone)", so "Lamp(Clone)" becomes "Lamp"; other
	/// names come back unchanged.
	/// </summary>
	public static string EraseCloneSuffix(string text)
	{
		if (text.EndsWith("(Clone)")){
			char[] letters = new char[(text.Length - 7)];
			text.CopyTo(0, letters, 0, (text.Length - 7));
			text = new string(letters);
		}
		return text;
	}

	/// <summary>
	/// Adds the suffix only once, so "Lamp" and "Lamp(Clone)" both give "Lamp(Clone)";
	/// XmlReadObject uses it to match names of instantiated children.
	/// </summary>
	public static string AddCloneSuffix(string text)
	{
		if (text.EndsWith("(Clone)")){
			return text;
		}
		return text+"(Clone)";
	}
	
	void OnApplicationQuit()
	{
	}
	
	private GameObject XmlReadObject(XmlReader xr, string name)
	{
			int props = 0;
	    try
	    {
				GameObject go =  (GameObject) Resources.Load(name, typeof(GameObject));
				// Without a prefab the reader is advanced, at most 100 nodes, to the closing obj
				// tag so the outer loop resumes at the next entry.
				if(go == null){
					for (int i = 0; xr.Read() && i < 100; i++)
		      {
		          if (xr.NodeType == XmlNodeType.EndElement && xr.Name == "obj")
		          {
		              return null;
		          }
		        }
				}
				else
				{
				// A child already carrying the cloned name is reused instead of instantiating a
				// duplicate; if several match, the last one wins.
				bool found = false;
				foreach(Transform child in gameObject.transform)
				{
					if(child.name == AddCloneSuffix(name))
					{
						go = child.gameObject;
						found = true;
					}
				}
				if(!found)
				{
					go = (GameObject) Instantiate(go);
				}
				}
				
	        // Reading stops once two vector elements have been consumed; position is read to
	        // advance the reader and only localPosition is applied.
	        while (xr.Read())
	        {
	            if (xr.NodeType == XmlNodeType.EndElement || xr.NodeType == XmlNodeType.Whitespace)
	            {
	                continue;
	            }
							
	            switch (xr.Name)
	            {
	                case "position":
	                    XmlReadVector3(xr);
	                    props++;
	                    break;
	                case "localPosition":
	                    go.transform.localPosition = XmlReadVector3(xr);
	                    props++;
	                    break;
	            }
	
	            if (props >= 2)
	            {
	                return go;
	            }
	        }
	
	    }
	    catch (Exception e)
	    {
	        Debug.Log("Exception: " + e.ToString());
	    }
	
	    return null;
	}
	
	/// <summary>
	/// Expects the reader on the vector element: one Read moves to the first float, and each
	/// ReadElementContentAsFloat consumes one float element, giving x, y, z in the order
	/// XmlStoreVector3 writes them.
	/// </summary>
	private static Vector3 XmlReadVector3(XmlReader xr)
	{
	    xr.Read();
	    Vector3 v;
	    v.x = xr.ReadElementContentAsFloat();
	    v.y = xr.ReadElementContentAsFloat();
	    v.z = xr.ReadElementContentAsFloat();
	    return v;
	}
	
	private static void XmlStoreObject(XmlWriter xw, string field, GameObject go)
	{
		xw.WriteStartElement("obj");
		xw.WriteStartElement("string");
		xw.WriteValue(EraseCloneSuffix(go.name));
		xw.WriteEndElement();
		XmlStoreVector3(xw, "position", go.transform.position);
		XmlStoreVector3(xw, "localPosition", go.transform.localPosition);
		xw.WriteEndElement();
	}
	
	
	private static void XmlStoreVector3(XmlWriter xw, string field, Vector3 v)
	{
	    xw.WriteStartElement(field);
	    xw.WriteStartElement("float");
	    xw.WriteValue(v.x);
	    xw.WriteEndElement();
	    xw.WriteStartElement("float");
	    xw.WriteValue(v.y);
	    xw.WriteEndElement();
	    xw.WriteStartElement("float");
	    xw.WriteValue(v.z);
	    xw.WriteEndElement();
	    xw.WriteEndElement();
	}
}
