/*
 * Parses tab-separated text tables. DataTable keeps each line that is not a comment and not blank
 * and turns it into a DataRow of tab-split cells. DataRow.Pull reads the cells in order using a
 * cursor that only moves forward. The typed overloads are chosen by a dummy argument, so callers
 * must pull the fields in column order.
 */
using System;
using System.Collections.Generic;

public class DataRow : List<string>
{
	private int m_iPullIndex = 0;

	public DataRow(string data)
		: base(data.Split('\t'))
	{
	}

	public string Pull()
	{
		// Post-increment moves the cursor; pulling past the last cell throws
		// ArgumentOutOfRangeException.
		return this[m_iPullIndex++];
	}

	public byte Pull(byte t)
	{
		return Convert.ToByte(Pull());
	}

	public float Pull(float t)
	{
		return Convert.ToSingle(Pull());
	}
	public long Pull(long t)
	{
		return Convert.ToInt64(Pull());
	}
	public float[] Pull(float[] t)
	{
		// Array cells are split by commas: "1.5,2" gives {1.5, 2}.
		string[] values = Pull().Split(',');
		float[] result = new float[values.Length];
		for (int i = 0; i < values.Length; ++i)
		{
			result[i] = float.Parse(values[i]);
		}
		return result;
	}


	public int[] Pull(int[] t)
	{
		string[] values = Pull().Split(',');
		int[] result = new int[values.Length];
		for (int i = 0; i < values.Length; ++i)
		{
			result[i] = int.Parse(values[i]);
		}
		return result;
	}

	public string[] Pull(string[] t)
	{
		return Pull().Split(',');
	}

	public bool Pull(bool t)
	{
		// Pull(1) selects the int overload, so the cell must be numeric: "1" gives true and "0"
		// gives false, while "true" throws FormatException.
		return Convert.ToBoolean(Pull(1));
	}

	public int Pull(int t)
	{
		return Convert.ToInt32(Pull());
	}

	public Enum Pull(Enum t)
	{
		// The cell must hold a member name of t's enum type, matched case-sensitively, or a
		// number.
		return Enum.Parse(t.GetType(), Pull()) as Enum;
	}
}

public class DataTable : List<DataRow>
{
	public DataTable(string data)
	{
		string[] lines = data.Split('\n');
		for (int i = 0; i < lines.Length; ++i)
		{
			// The comment check runs before trimming, so a line with spaces before "//" is still
			// kept as data.
			if (!lines[i].StartsWith("//") && !string.IsNullOrEmpty(lines[i].Trim()))
			{
				// Trim also removes the trailing '\r' left by CRLF line endings.
				this.Add(new DataRow(lines[i].Trim()));
			}
		}
	}
}
