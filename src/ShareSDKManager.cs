/*
 * Shares a fixed text through ShareSDK and reports whether it succeeded. Initial must run before
 * Share, since it routes results to OnShareResult; only the callback of the latest Share is kept,
 * and it gets true only for ResponseState.Success.
 */
using System;
using System.Collections;
using UnityEngine;
using cn.sharesdk.unity3d;

public class ShareSDKManager : MonoBehaviour
{
	public ShareSDK ssdk;

	private Action<bool> shareCallback;

	public void Initial()
	{
		SDKController.SDKLog("初始化", "ShareSDK");
		this.ssdk.shareHandler = this.OnShareResult;
	}

	public void Share(Action<bool> callback)
	{
		this.shareCallback = callback;
		ShareContent content = new ShareContent();
		content.SetText("Come and crash with me!");
		this.ssdk.ShareContent(PlatformType.Any, content);
	}

	private void OnShareResult(int reqID, ResponseState state, PlatformType type, Hashtable data)
	{
		if (this.shareCallback != null)
		{
			this.shareCallback(state == ResponseState.Success);
		}
	}
}
