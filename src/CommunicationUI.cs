/*
 * Displays a busy indicator with a message and, while the server is connecting, a random tip. Show
 * activates the object, curtain and panel, sets the text, resets ProcessTime and picks the tip;
 * Update spins the Progress sprite and counts elapsed time; Hide deactivates the object.
 */
using UnityEngine;
using System;

public class CommunicationUI : MonoBehaviour {
	public UISprite Progress;
	public UnityEngine.GameObject BackgroundCurtain;
	public UILabel CommunicationText;
	public UILabel TipText;
	public UnityEngine.GameObject Plane;
    public UnityEngine.GameObject CommunicationUIObject;
    public float RotationSpeed = 200f;
    public float ProcessTime;
    float DisplayTime = 1;
    public bool InvertRotation = false;
    bool GameObjectActivity = false;
    
	// Use this for initialization
	void Start () 
	{

	    
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Rotates about the Z axis by RotationSpeed degrees per second; with InvertRotation the
        // axis becomes forward, reversing the spin.
        Quaternion actual = Quaternion.AngleAxis(RotationSpeed * Time.deltaTime, ((InvertRotation) ? -Vector3.back : Vector3.back));
        Progress.gameObject.transform.localRotation *= actual;
        ProcessTime += Time.deltaTime;
	}
	
	public void SetText(string _Text)
	{
		CommunicationText.text=_Text;
	}

	public void Show(string _Text="")
	{
		GameObjectActivity = true;
        gameObject.SetActive(true);
        
        if (BackgroundCurtain)
		{
			BackgroundCurtain.gameObject.SetActive(true);
		}

        if (CommunicationUIObject)
        {
            CommunicationUIObject.gameObject.SetActive(true);
        }

        CommunicationText.text = _Text;
       
        TipText.text = string.Empty;

        ProcessTime = 0;

        System.Random rnd = new System.Random();

        if (NetworkManager.Instance.IsServerConnecting)
        {
            // Next excludes its upper bound, so this yields 1 to 14; e.g. 7 becomes tip 9007.
            int randomindex =rnd.Next(1, 15);

            randomindex += 9000;   // 팁 번호 ui 예외처리 9001 ~ 9014번
            if (StringDictionary.IsContain(randomindex))
            {
                StringDictionary.SetLabel(TipText, randomindex, false);
            }
            else
            {
                // A missing string id clears the tip rather than leaving an old one.
                StringDictionary.SetLabel(TipText, string.Empty);
            }
        }
	}

	public void Hide()
	{
        GameObjectActivity = false;
        gameObject.SetActive(false);
	}
}
