/*
 * Lets the player pick a male or female pilot and commits the choice. Show preselects the male
 * pilot, and each Choice method toggles the textures so only the picked gender is marked and
 * stores its item index. ChoicePilotConfirm equips an owned pilot or asks the server for it,
 * records the pilot and its card, starts the tutorial and destroys this UI.
 */
using UnityEngine;

using System.CodeDom;


public class ChoicePilot : MonoBehaviour {
    /// <summary>
    /// Stays 0 until a Choice method runs, so Show must come before ChoicePilotConfirm.
    /// </summary>
    int PilotIndex;
	public UITexture MaleCheckMarkTexture;
	public UITexture MaleCheckBackgroundTexture;
	public UITexture FeMaleCheckMarkTexture;
	public UITexture FeMaleCheckBackgroundTexture;
	public UIAnchor Anchor;
	public UICamera OrthoCamera;
	void Start () {

	}
	
	// Update is called once per frame
	void Update () 
    {
        if (bCloseChoicePilotConfirm)
        {
            bCloseChoicePilotConfirm = false;
            CloseChoicePilotConfirm();
        }
	}
    public void Show()
    {
       
      
          ChoiceMalePilot();
        
   
    }
    public void Hide()
    {
        
    }
    public void ChoiceMalePilot()
	{
		GameManager.Instance.DisplayLog ("Equip Pilot : " + PlayerInfomation.Instance.EquipPilot.ToString ());


		MaleCheckMarkTexture.gameObject.SetActive(true);

		MaleCheckBackgroundTexture.gameObject.SetActive (false);

		FeMaleCheckBackgroundTexture.gameObject.SetActive(true);

		FeMaleCheckMarkTexture.gameObject.SetActive (false);



		PilotIndex = 3000100;
	}

	public void ChoiceFeMalePilot()
	{
		GameManager.Instance.DisplayLog ("Equip Pilot : " + PlayerInfomation.Instance.EquipPilot.ToString ());

		MaleCheckMarkTexture.gameObject.SetActive (false);

		MaleCheckBackgroundTexture.gameObject.SetActive (true);

		FeMaleCheckBackgroundTexture.gameObject.SetActive (false);

		FeMaleCheckMarkTexture.gameObject.SetActive (true);


		PilotIndex = 3000200;
        
	}
    
	//선택 완료
	public void ChoicePilotConfirm()
	{
        if (PlayerInfomation.Instance.Inven.ContainsKey(PilotIndex))
        {
            ServerManager.Instance.EquipBaseItem(PilotIndex, 0, false);
            PlayerInfomation.Instance.EquipPilot = PilotIndex;
            // The card index is the pilot index plus 500000, e.g. 3000100 becomes 3500100.
            PlayerInfomation.Instance.EquipPCard = PilotIndex + 500000;
            gameObject.SetActive(false);

            GameManager.Instance.MainUI.StartTutorialManager ();
            GameManager.Instance.MainUI.TutorialManager.DoAction ();

            Destroy(gameObject);
            return;
        }
        else
        {
            // An unowned pilot is requested through ChoosePilot, and the local equip state below
            // is set without waiting for a reply.
            ServerManager.Instance.ChoosePilot(PilotIndex);
        
	     }
        PlayerInfomation.Instance.EquipPilot = PilotIndex;
		PlayerInfomation.Instance.EquipPCard = PilotIndex + 500000;

		GameManager.Instance.MainUI.StartTutorialManager ();
		GameManager.Instance.MainUI.TutorialManager.DoAction ();
        gameObject.SetActive(false);

        Destroy(gameObject);

	}
    /// <summary>
    /// Set by CloseChoicePilotUIByServerManager and consumed in the next Update, which clears it
    /// first so CloseChoicePilotConfirm runs once per request.
    /// </summary>
    bool bCloseChoicePilotConfirm = false;
    public void CloseChoicePilotUIByServerManager()
    {
        bCloseChoicePilotConfirm = true;
    }

    public void CloseChoicePilotConfirm()
    {
        
    }
}
