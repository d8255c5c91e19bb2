/*
 * Holds the server's time reply. JsonUtility fills the public fields resultCode and nowTimestamp
 * by name from the JSON text.
 */
using UnityEngine;

public class TimeInfo {

	public int resultCode;
	public double nowTimestamp;

	public void SetResultCode(int code)
	{
			resultCode = code;
	}
	
	public int GetResultCode()
	{
			return resultCode;
	}
	
	public void SetServerTimestamp(double stamp)
	{
			nowTimestamp = stamp;
	}
	
	public double GetServerTimestamp()
	{
			return nowTimestamp;
	}

	/// <summary>
	/// True only when the code equals WWW_SUCCESS (200) and the timestamp is positive. A new
	/// TimeInfo, with both fields 0, therefore reports false.
	/// </summary>
	public bool IsServerTimestamp()
	{
		return (resultCode == CommonWWW.WWW_SUCCESS && nowTimestamp > 0) ? true : false;
	}
}
