using UnityEngine;

/// <summary>
/// Small purchase confirmation popup that shows one price button and remembers a state string used
/// to pick the action.
/// </summary>
public class PurchaseAskPopup : MonoBehaviour
{
	[System.Serializable]
	public class PurchaseButton
	{
		public GameObject BtnObject;
		public UILabel Label;
	}
	
	public enum PurchaseType
	{
		PurchaseType_Gold = 0,
		PurchaseType_Medal,
	}

	/// <summary>
	/// The array is sized from the last enum value plus one, so it has two slots, indexed by
	/// PurchaseType. A new enum member must come last to keep this sizing right.
	/// </summary>
	public PurchaseButton[] m_arPurchaseButton = new PurchaseButton[(int)PurchaseType.PurchaseType_Medal + 1];	//!< 팝업 버튼.
	public UILabel Info;		//!< 해당 팝업에 표시될 정보 텍스트.

	private string m_strState;	//!< 구매 진행 시 이벤트 분기용.

	void Start()
	{
	}

	void Update()
	{
	}

	/**
	\brief
	Show(), Hide() 구문 통일성 때문에 따로 만들었다.
	\param strState			구매 진행 시 분기할 상태
	\param eType			출력할 버튼
	\param iValue			버튼에 출력할 텍스트 값
	\param strInfo		출력할 텍스트
	*/
	public void Show(string strState, PurchaseType eType, int iValue, string strInfo)
	{
		Info.text = strInfo;

		// The other button's active state is left unchanged. Only the button for eType is switched
		// on.
		PurchaseButton btn = m_arPurchaseButton[(int)eType];
		btn.BtnObject.SetActive(true);
		btn.Label.text = iValue.ToString();
		btn.Label.gameObject.SetActive(true);

		m_strState = strState;

		this.gameObject.SetActive(true);
	}

	/**
	\brief
	Show()랑 쌍을 이룬다. 팝업을 비활성화한다.
	*/
	private void Hide()
	{
		this.gameObject.SetActive(false);
	}

	/**
	\brief
	재화 구매 진행.
	*/
	private void PurchaseWithGold()
	{
	}
	
	/**
	\brief
	재화 구매 진행. 각 상태별 처리.
	*/
	private void PurchaseWithMedal()
	{
		// Only "MissionStage" has an action here. Any other state does nothing and leaves the
		// popup open.
		switch (m_strState)
		{
		case "MissionStage":
			{
				Hide();
				GameManager.Instance.MainUI.MissionStageUI.ReqResetHiddenStageTime();
			}
			break;
				
		}
	}
}
