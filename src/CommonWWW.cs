/*
 * Makes one hidden-by-name CommonWWW object on demand and uses it to post a time request to the
 * server. The server's reply is stored in CommonData as a TimeInfo, together with the local
 * timestamp at arrival and the server-minus-local difference. A static flag allows only one
 * request in flight at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class CommonWWW : MonoBehaviour
{
		public static readonly int WWW_SUCCESS = 200;
		private static GameObject container;
		private static CommonWWW single;

		void Start ()
		{
		}

	void Update ()
	{
	}
	
	void OnGUI ()
	{
	}

	/// <summary>
	/// Makes the container GameObject and component on first use, or after a scene change has
	/// destroyed them, and returns the same instance after that.
	/// </summary>
	public static CommonWWW Instance ()
	{
		if (single == null) {
			// A request pending on a container that a scene change destroyed ended with it.
			isGetTimePost = false;
			//shared位置オブジェクトを作成する
			container = new GameObject ();
			container.name = "CommonWWW";
			// シングルトンパターンでこのクラスは必ず一つと保証される
			single = container.AddComponent (typeof(CommonWWW)) as CommonWWW;
		}
		return single;
	}
	
	private static bool isGetTimePost;
	
	public WWW GetTimePost ()
	{
			// While a request is pending, later calls start nothing and return null.
			if (isGetTimePost == false) {
				isGetTimePost = true;
				WWWForm form = new WWWForm ();
				form.AddField ("id", "RainySpell");
				WWW www = new WWW ("http://www.cyvovio.com/getTime", form);
				StartCoroutine (GetTimeWaitForRequest (www));
				return www;
			}
			return null;
	}

	private IEnumerator  GetTimeWaitForRequest (WWW www)
	{
			yield return www;
	
			// On an error, CommonData.timeInfo is left as it was. The flag is still cleared below,
			// so another GetTimePost call can retry.
			if (www.error == null) {
				CommonData.timeInfo = JsonUtility.FromJson<TimeInfo> (www.text.ToString ());
				CommonData.timeInfoTimestamp = Common.GetTimestampLocal ();
				// For example, a server time of 1000 and a local time of 990 store 10. Adding this
				// to local time estimates server time.
				CommonData.timeInfoDiffDate = CommonData.timeInfo.GetServerTimestamp () - CommonData.timeInfoTimestamp;
			}

			www.Dispose ();
			isGetTimePost = false;
	}
}
