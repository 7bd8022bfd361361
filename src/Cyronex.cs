using UnityEngine;

/// <summary>
/// Terms agreement popup: ticking both checkboxes confirms and closes it.
/// </summary>
public class Cyronex : MonoBehaviour {

    public UICheckbox CheckBox1;
    public UICheckbox CheckBox2;

    public bool AgreementTerms = false;
    private bool ActiveCyronexUI = false;

    public GameObject Wemepanel;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
        // The AgreementTerms guard stops the confirm running again on later frames while both
        // boxes stay ticked.
        if(CheckBox1.isChecked && CheckBox2.isChecked && !AgreementTerms)
        {
            GameManager.Instance.DisplayLog("Cyronex Confirm");
            Hide();
            AgreementTerms = true;
        }
	}

    public void Show()
    {
        LogManager.ShowLog("GameManager.Instance.MainUI.CyronexUI Show()");
        // Reset on every show so earlier ticks cannot confirm immediately.
        AgreementTerms = false;
        CheckBox1.isChecked = false;
        CheckBox2.isChecked = false;
        ActiveCyronexUI = true;

        gameObject.SetActive(true);
        if (Wemepanel)
        {
            Wemepanel.gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        //  로그아웃 등 하지 않은 상태에서  동의를 누른 경우 true, 즉 로그아웃 되면 자동 호출. 창옆 x로 닫기도 됨  
        GameManager.Instance.DisplayLog("Hide()");
         ActiveCyronexUI = false;
         AgreementTerms = false;
        if (Wemepanel)
        {
            Wemepanel.gameObject.SetActive(false);
        }
    }

    public void Logout()
    {
        // 체크한 후 기기 창옆 x로 신규 창 닫은 경우 &  로그아웃 하면 사라짐
            
        GameManager.Instance.DisplayLog("CyronexUI_Logout()");
        ActiveCyronexUI = false;
         AgreementTerms = false;
        if (Wemepanel)
        {
           Wemepanel.gameObject.SetActive(false);
        }
    }

   
   
}
