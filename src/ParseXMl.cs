/*
 * Two plain data holders: XmlReader carries a list of item objects, and each item pairs a Vector2
 * with a GameObject through public properties.
 */
using UnityEngine;
using System.Xml.Serialization;

public class XmlReader
{
	
	System.Collections.Generic.List<item> listOfItems;
	public XmlReader ()
	{
	}
	
	
	public System.Collections.Generic.List<item> ListOfItems {
		get {
			return listOfItems;
		}
		set {
			listOfItems = value;
		}
	}

	

	
}
public class item
{
	/// <summary>
	/// The XmlIgnore attributes sit on the private backing fields, not on the public properties.
	/// </summary>
	[XmlIgnore]
	Vector2 differenceVector;
	[XmlIgnore]
	GameObject ballType;
	public item ()
	{
	}
	
	
	
	public Vector2 DifferenceVector {
		get {
			return differenceVector;
		}
		set {
			differenceVector = value;
		}
	}
	
	public GameObject BallType {
		get {
			return ballType;
		}
		set {
			ballType = value;
		}
	}
}
