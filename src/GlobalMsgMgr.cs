using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queue of global messages (server notices, other players' feats). Network handlers push
/// between StartInsert and EndInsert, as they may run on another thread; Update shows one
/// message at a time as a toast, in battle or in the lobby as each message's OutputType allows,
/// while IsPossible (screens that must not be covered turn it off).
/// </summary>
public class GlobalMsgMgr : MonoBehaviour
{
	readonly object m_QueueLock = new object();
	List<ToastData> m_Messages = new List<ToastData>();

	bool bPossible = true;

	public bool IsPossible
	{
		get { return bPossible; }
	}

	// Set by ToastUI while it shows a simple or a global message.
	public bool IsSimpleMessageRun { get; set; }
	public bool IsGlobalMessageRun { get; set; }

	public int Count
	{
		get { lock (m_QueueLock) { return m_Messages.Count; } }
	}

	public void SetPossibleFlag(bool bFlag)
	{
		bPossible = bFlag;
	}

	public void StartInsert()
	{
		System.Threading.Monitor.Enter(m_QueueLock);
	}

	/// <summary>
	/// Call between StartInsert and EndInsert.
	/// </summary>
	public void PushMessage(ToastData data)
	{
		if (data == null || string.IsNullOrEmpty(data.Message))
		{
			return;
		}
		m_Messages.Add(new ToastData(data));
	}

	public void EndInsert()
	{
		System.Threading.Monitor.Exit(m_QueueLock);
	}

	void Update()
	{
		if (!bPossible || IsSimpleMessageRun || IsGlobalMessageRun)
		{
			return;
		}

		bool bInBattle = GameManager.Instance.IsPlayingBattleScene && GameManager.Instance.BattleUI != null;
		ToastData data = null;
		lock (m_QueueLock)
		{
			if (m_Messages.Count == 0)
			{
				return;
			}
			// The first message that may show in this scene; the others wait for theirs.
			foreach (ToastData next in m_Messages)
			{
				if (bInBattle ? next.OutputType != EGlobalMessageOutputType.OUT : next.OutputType != EGlobalMessageOutputType.IN)
				{
					data = next;
					break;
				}
			}
			if (data == null)
			{
				return;
			}
			m_Messages.Remove(data);
		}

		if (bInBattle)
		{
			GameManager.Instance.BattleUI.StartGlobalToastUI(data);
		}
		else if (GameManager.Instance.MainUI != null && GameManager.Instance.MainUI.ToastUI != null)
		{
			GameManager.Instance.MainUI.ToastUI.Show(data, false);
		}
	}
}
