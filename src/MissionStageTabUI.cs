/*
 * Sets up one map tab button: its index, horizontal position, width, localized label, radio group
 * and locked state. A click forwards the tab's index to the mission stage screen, which reloads
 * itself for that map.
 */
using UnityEngine;

public class MissionStageTabUI : MonoBehaviour
{
    public int TapIndex;
    public GameObject MissionStageTabObject;
    public UICheckbox Checkbox;
    public UISprite CheckBox_On;
    public UISprite CheckBox_Off; 
    public GameObject TabInfoObject;
    public GameObject NewMark;
    public GameObject LockMark;
    public BoxCollider boxCollider;
    public UILabel TabLabel;
	// Use this for initialization
	void Start () {} 

	// Update is called once per frame
	void Update () {} 

    public void SetMissionStageTab(int TapIndex_, GameObject parentObject, float position_x,float size_x, string tabLabel, bool Isopen)
    {
        TapIndex = TapIndex_;
       
        if(MissionStageTabObject != null)
        {
           Vector3 vector3 = new Vector3();                   
           vector3 = MissionStageTabObject.transform.localPosition;
           // Only x moves; y and z keep their current values.
           MissionStageTabObject.transform.localPosition = new Vector3(position_x, vector3.y, vector3.z); 
           vector3 = CheckBox_On.transform.localScale;
           CheckBox_On.transform.localScale = new Vector3(size_x, vector3.y, vector3.z);
           vector3 = CheckBox_Off.transform.localScale;
           CheckBox_Off.transform.localScale = new Vector3(size_x, vector3.y, vector3.z);
           // The collider width follows the sprite width, while y and z come from CheckBox_Off's
           // scale, the last value read into vector3.
           boxCollider.size = new Vector3(size_x, vector3.y, vector3.z);
        }
        if(TabLabel != null)
        {
            TabLabel.text = StringDictionary.GetString(tabLabel);
        }
      
        // All tabs under the same root form one radio group, so checking one unchecks the others.
        Checkbox.radioButtonRoot = parentObject.transform;

        if(Isopen) 
        {
            // An open tab gets a clickable collider and no lock mark; a locked tab loses its
            // collider, so it receives no clicks.
            boxCollider.enabled = true;
            LockMark.gameObject.SetActive(false);
        }
        else
        {
            boxCollider.enabled = false;
            LockMark.gameObject.SetActive(true);
        }
    }

    public void SetChecked(bool IsChecked)
    {
        Checkbox.isChecked = IsChecked;
    }

    void OnClick()
    {
        LogManager.ShowLog("OnClick()");

        LogManager.ShowLog("OnClick() fine");
        // Active reloads the screen for this tab's map index.
        GameManager.Instance.MainUI.MissionStageUI.Active(TapIndex); 
    }
}
