using System;
using System.Collections;
using UnityEngine;

public class InfoBase
{
	public string name;
	public string description;
	public void fromArrayList(ArrayList arr) { throw new NotImplementedException(); }
	public virtual void setValue(int ndx, object val) { throw new NotImplementedException(); }
	public virtual void setString(int ndx, string val) { throw new NotImplementedException(); }
	public virtual void setNumber(int ndx, double val) { throw new NotImplementedException(); }
}
