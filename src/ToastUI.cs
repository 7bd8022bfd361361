using UnityEngine;

/// <summary>
/// Short message over the screen, shown for DisplayTime seconds. Simple toasts are the game's own
/// notices; the others are global messages from GlobalMsgMgr, which it tells when one runs.
/// </summary>
public class ToastUI : MonoBehaviour
{
	public UILabel MessageLabel;
	public UIWidget Background;
	public float DisplayTime = 2.5f;
	public float FadeTime = 0.5f;

	float ElapsedTime = 0f;
	bool bSimpleMessage = true;
	bool bRun = false;

	public bool IsRun
	{
		get { return bRun; }
	}

	void Update()
	{
		if (!bRun)
		{
			return;
		}
		ElapsedTime += Time.deltaTime;
		float fAlpha = 1f;
		if (ElapsedTime > DisplayTime)
		{
			fAlpha = Mathf.Max(0f, 1f - (ElapsedTime - DisplayTime) / FadeTime);
		}
		if (MessageLabel)
		{
			MessageLabel.alpha = fAlpha;
		}
		if (Background)
		{
			Background.alpha = fAlpha;
		}
		if (ElapsedTime > DisplayTime + FadeTime)
		{
			Hide();
		}
	}

	public void Show(ToastData data, bool bSimple)
	{
		LogManager.ShowLog("ToastUI : " + data.Message);
		if (bRun)
		{
			SetRunFlag(false);
		}
		bSimpleMessage = bSimple;
		ElapsedTime = 0f;
		if (MessageLabel)
		{
			MessageLabel.text = data.Message;
			MessageLabel.alpha = 1f;
		}
		if (Background)
		{
			Background.alpha = 1f;
		}
		gameObject.SetActive(true);
		bRun = true;
		SetRunFlag(true);
	}

	public void Hide()
	{
		if (bRun)
		{
			SetRunFlag(false);
		}
		bRun = false;
		gameObject.SetActive(false);
	}

	void SetRunFlag(bool bRunning)
	{
		GlobalMsgMgr msgMgr = GameManager.Instance.GlobalMsgMgr;
		if (msgMgr == null)
		{
			return;
		}
		if (bSimpleMessage)
		{
			msgMgr.IsSimpleMessageRun = bRunning;
		}
		else
		{
			msgMgr.IsGlobalMessageRun = bRunning;
		}
	}
}
