/*
 * Plays the intro cutscene as a list of cuts. Start shows and plays the cut at _playIndex and
 * starts the intro music. Each PushContents call moves to the next cut and hides any active cut
 * marked IsLabelObject; other cuts stay active once shown. When no cuts remain, it opens the
 * mission stage UI, switches to lobby music, saves tutorial completion through ServerManager and
 * destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class introAnim : MonoBehaviour {

    [System.Serializable]
    public class IntroItem
    {
        public GameObject IntroObject;
        public bool IsLabelObject = false;
    }

    public List<IntroItem> CutImageList;

    public int _playIndex;
	void Start () 
    {
        if (CutImageList != null && CutImageList.Count > _playIndex)
        {
            CutImageList[_playIndex].IntroObject.SetActive(true);
            Animation intorAnim = CutImageList[_playIndex].IntroObject.GetComponent<Animation>();
            if (intorAnim != null)
            {
                intorAnim.Play();
            }
        }
        if (SoundManager.Instance)
        {
            SoundManager.Instance.Play("IntoBgm");
        }
	}
    void Update()
    {
       
    }
    void PushContents()
    {
        LogManager.ShowLog("PushContents()");
        // The index is checked before it is incremented. With 3 cuts and _playIndex 0, the third
        // call raises it to 3 and only hides labels, and the fourth call takes the finishing
        // branch.
        if (CutImageList.Count > _playIndex)
        {
            _playIndex++;
            for (int i = 0; i < CutImageList.Count; i++)
            {
                if (i == _playIndex && !CutImageList[i].IntroObject.activeInHierarchy)
                {
                    CutImageList[i].IntroObject.SetActive(true);
                    Animation intorAnim = CutImageList[_playIndex].IntroObject.GetComponent<Animation>();
                    if (intorAnim != null)
                    {
                        intorAnim.Play();
                    }
                }
                else
                 if (CutImageList[i].IntroObject.activeInHierarchy && CutImageList[i].IsLabelObject)
                {
                    CutImageList[i].IntroObject.SetActive(false);

                }

            }
        }
        else
        {
            GameManager.Instance.MainUI.OnSetMissionStageUI(1);
            // 로비 사운드  

            if (SoundManager.Instance)
            {
                SoundManager.Instance.Play("LobbyBGM");
            }

            // 전기체, 전조종사 Config 튜토리얼 완료 저장    
            ServerManager.Instance.SendTutorialCheck(PlayerInfomation.Instance.TutorialFighterCheck, PlayerInfomation.Instance.TutorialPilotCheck, 1);

            Destroy(gameObject);

        }

    }
}
