/*
 * Unity property attribute that carries a type and a label, both set once by its constructor.
 */
using UnityEngine;
using System;
namespace OBDAVIA {
public class StreamingAssetsLinkAttribute : PropertyAttribute {

	public StreamingAssetsLinkAttribute(Type a_type, string a_label)	{
		LinkType = a_type;
		Label = a_label;
	}

	public Type LinkType {
		get;
		private set;
	}
	
	public string Label {
		get;
		private set;
	}
}
}
