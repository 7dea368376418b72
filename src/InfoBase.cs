using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One spreadsheet row of game data. fromArrayList hands each cell to the subclass by its column
/// index; a subclass picks the columns it knows (name and description included) and the base
/// ignores the rest.
/// </summary>
[Serializable]
public class InfoBase
{
	public string name;
	public string description;

	/// <summary>
	/// A string cell goes to setString, a double to setNumber, anything else non-null to setValue.
	/// Empty (null) cells are skipped.
	/// </summary>
	public void fromArrayList(ArrayList arr)
	{
		for (int i = 0; i < arr.Count; i++)
		{
			object cell = arr[i];
			if (cell is string)
				setString(i, (string)cell);
			else if (cell is double)
				setNumber(i, (double)cell);
			else if (cell != null)
				setValue(i, cell);
		}
	}

	public virtual void setValue(int ndx, object val)
	{
	}

	public virtual void setString(int ndx, string val)
	{
	}

	public virtual void setNumber(int ndx, double val)
	{
	}
}
