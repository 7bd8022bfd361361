/*
 * Serializable record of account and player details, all kept as strings, including the join date
 * and the lifetime spend.
 */
using System;

[Serializable]
public class PrivetorInfoData
{			
	public string Naid;
	public string AccountID;
	public string GameID;	
	public string GameShort;
	public string Language;
	public string GeoIP;
	public string PlayerName;
	public string DateJoined;
	public string Shard;
	public string LifetimeSpend;
}
