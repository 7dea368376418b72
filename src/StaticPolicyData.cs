/*
 * Builds policy questions from rows, where consecutive rows that share a question number form one
 * policy and every row also supplies one answer. makePolicyData reads both a StaticPolicyData and
 * a StaticPolicyAnswer from the same row, so a question's first row carries the question text and
 * its first answer. StaticPolicyAnswer holds per-culture scores that are read back through
 * getCultureValue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StaticPolicyAnswer : InfoBase
{
	public string answer;
	public int martialValue;
	public int druidicValue;
	public int republicValue;
	public int elementalValue;
	public string historyAnswerText;
	public string resultText;
	public string decor;
	public string metaData;
	public string popupDisplay;
	public string profileText;
	
	public override void setString (int ndx, string val)
	{
		if (ndx == 4)
			answer = val;
		else if (ndx == 11)
			historyAnswerText = val;
		else if (ndx == 12)
			resultText = val;
		else if (ndx == 14)
			decor = val;
		else if (ndx == 15)
			metaData = val;
		else if (ndx == 16)
			popupDisplay = val;
		else if (ndx == 17)
			profileText = val;
	}
	
	public override void setNumber (int ndx, double val)
	{
		if (ndx == 5)
			martialValue = (int)val;
		else if (ndx == 6)
			druidicValue = (int)val;
		else if (ndx == 7)
			republicValue = (int)val;
		else if (ndx == 8)
			elementalValue = (int)val;
	}
	
	/// <summary>
	/// The match is case-insensitive: "Martial" returns martialValue, and any unrecognised culture
	/// returns 0.
	/// </summary>
	public int getCultureValue (string culture)
	{
		culture = culture.ToLower();
		
		if (culture == "martial")
			return martialValue;
		
		if (culture == "druidic")
			return druidicValue;
		
		if (culture == "republic")
			return republicValue;
		
		if (culture == "elemental")
			return elementalValue;
		
		return 0;
	}
}


public class StaticPolicyData : InfoBase
{
	public int questionNumber;
	public StaticPolicyAnswer[] answers;
	public string policyName;
	public string eventName;
	public string policyText;
	public string historyText;
	public int spawnLevel;
	
	public StaticPolicyData ()
	{
		// Holds a fixed five slots. addAnswer fills the first empty slot and drops the answer when
		// all five are taken.
		answers = new StaticPolicyAnswer[5];
	}
	
	public void addAnswer (StaticPolicyAnswer ans)
	{
		for (int a = 0; a < answers.Length; a++)
		{
			if (answers[a] == null)
			{
				answers[a] = ans;
				return;
			}
		}
	}
	
	public override void setString (int ndx, string val)
	{
		if (ndx == 0)
			policyName = val;
		else if (ndx == 1)
			eventName = val;
		else if (ndx == 2)
			policyText = val;
		else if (ndx == 10)
			historyText = val;
	}
	
	public override void setNumber (int ndx, double val)
	{
		if (ndx == 3)
			questionNumber = (int)val;
		else if (ndx == 13)
			spawnLevel = (int)val;
	}
	
	/// <summary>
	/// The first row is skipped. Rows are grouped only while they are adjacent, so question numbers
	/// 1, 1, 2, 1 give three policies, with the last 1 starting a new one. Index 3 must hold a
	/// boxed double, because it is unboxed to double before the int cast.
	/// </summary>
	public static StaticPolicyData[] makePolicyData (ArrayList inarr)
	{
		List<StaticPolicyData> policies = new List<StaticPolicyData>();
		int lastPolicyNumber = -1;
		StaticPolicyData lastPolicy = null;
		
		for (int a = 1; a < inarr.Count; a++)
		{
			ArrayList curArr = inarr[a] as ArrayList;
			if (curArr != null)
			{
				int polNum = (int)(double)curArr[3];
				
				if (polNum != lastPolicyNumber)
				{
					StaticPolicyData dat = new StaticPolicyData();
					dat.fromArrayList(curArr);
					policies.Add(dat);
					lastPolicyNumber = polNum;
					lastPolicy = dat;
					
					StaticPolicyAnswer ans = new StaticPolicyAnswer();
					ans.fromArrayList(curArr);
					
					if (lastPolicy != null)
						lastPolicy.addAnswer(ans);
				}
				else
				{
					StaticPolicyAnswer ans = new StaticPolicyAnswer();
					ans.fromArrayList(curArr);
					
					if (lastPolicy != null)
						lastPolicy.addAnswer(ans);
				}
			}
		}
		
		// Copies the list into an array in insertion order.
		StaticPolicyData[] returned = new StaticPolicyData[policies.Count];
		int count = 0;
		foreach (StaticPolicyData dat in policies)
		{
			returned[count] = dat;
			count++;
		}
		
		return returned;
	}
}
