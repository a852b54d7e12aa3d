/*
 * Turns the saved Experience total into a rank title by checking fixed thresholds from highest to
 * lowest.
 */
using UnityEngine;

public static class Rank 
{
	public static string GetCurrentRank()
	{
		int exp = PlayerPrefs.GetInt("Experience");
		return GetRankForExp(exp);
	}
	
	public static string GetRankForExp(int exp)
	{
		if(exp > 56000)
		{
			return "Sergeant Major II";
		}
		else if(exp > 42000)
		{
			return "Sergeant Major I";
		}
		else if(exp > 32000)
		{
			return "Master Sergeant II";
		}
		else if(exp > 26000)
		{
			return "Master Sergeant I";
		}
		else if(exp > 18000)
		{
			return "Sergeant II";
		}
		else if(exp > 12000)
		{
			return "Sergeant I";
		}
		else if(exp > 8000)
		{
			return "Corporal II";
		}
		else if(exp > 5000)
		{
			return "Corporal I";
		}
		else if(exp > 3000)
		{
			return "Private First Class II";
		}
		else if(exp > 2000)
		{
			return "Private First Class I";
		}
		else if(exp > 1000)
		{
			return "Private II";
		}
		else if(exp <= 1000)
		{
			return "Private I";
		}
		
		return "Prestige I";
	}
}
