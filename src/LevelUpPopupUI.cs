/*
 * Displays a level-up popup for the player's current level. Show activates the object and writes
 * the level text. For levels above 1 it also fills three stat rows with previous and current
 * values from DataTable's m_mapGunman, then picks a gold or medal reward display. The brag button
 * is shown only when SocialManager reports a Facebook login. Hide deactivates the popup and clears
 * GameObjectActive, and the confirm button calls Hide.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelUpPopupUI : MonoBehaviour {
    [System.Serializable]
    public class Capacityvalue {
        public UILabel Value;
        public UILabel AddValue;
    }

    public bool test;
    /// <summary>
    /// Members map by order to m_ValueLabel indices: Missile 0, Turret 1, HP 2.
    /// </summary>
    enum ValueState {
        Missile,
        Turret,
        HP
    }
    /// <summary>
    /// Set true by Show and false by Hide, mirroring whether the popup is active.
    /// </summary>
    public bool GameObjectActive;

    public UILabel LV;
    /// <summary>
    /// Must hold at least three rows, ordered as ValueState, for Show's index lookups.
    /// </summary>
    public List<Capacityvalue> m_ValueLabel = new List<Capacityvalue>();

    public UITexture LvUprewardTexture;
    public UILabel LvUprewardLabel;

    public GameObject BragButton;


    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // The flag is cleared right after, so each inspector toggle runs Show once.
        if (test) {
            Show();
            test = false;
        }
    }

    public void Show() {
        GameObjectActive = true;
        LogManager.ShowLog("LevelUpPopupUI_Show()");
        gameObject.SetActive(true);

        // Unity's object-to-bool conversion skips widgets that are unassigned or destroyed.
        if ((bool)LV) {
            int curLevel = PlayerInfomation.Instance.Level;
            LV.text = GameManager.Instance.GetDenominationString(curLevel);
        }

        // At level 1 there is no previous level to compare, so the stat rows and reward widgets
        // keep whatever they last showed.
        if(PlayerInfomation.Instance.Level > 1)
        {
            int PreLevel = PlayerInfomation.Instance.Level - 1;
            int curLevel = PlayerInfomation.Instance.Level;

            CGunman PreLevelData = new CGunman();
            CGunman curLevelData = new CGunman();

            PreLevelData = DataTable.Instance.m_mapGunman[PreLevel];
            curLevelData = DataTable.Instance.m_mapGunman[curLevel];

            string PreMissileDmg = (curLevel > 1) ? PreLevelData.MissileDmg.ToString() : "0";
            m_ValueLabel[(int)ValueState.Missile].Value.text = string.Format("{0:n0}", PreMissileDmg);

            string curMissileDmg = (curLevel > 1) ? curLevelData.MissileDmg.ToString() : "0";
            m_ValueLabel[(int)ValueState.Missile].AddValue.text = string.Format("{0:n0}", curMissileDmg);

            string PreTurretDmg = (curLevel > 1) ? PreLevelData.TurretDmg.ToString() : "0";
            m_ValueLabel[(int)ValueState.Turret].Value.text = string.Format("{0:n0}", PreTurretDmg);

            string curTurretDmg = (curLevel > 1) ? curLevelData.TurretDmg.ToString() : "0";
            m_ValueLabel[(int)ValueState.Turret].AddValue.text = string.Format("{0:n0}", curTurretDmg);

            string PreHP = (curLevel > 1) ? PreLevelData.Hp.ToString() : "0";
            m_ValueLabel[(int)ValueState.HP].Value.text = string.Format("{0:n0}", PreHP);

            string curHP = (curLevel > 1) ? curLevelData.Hp.ToString() : "0";
            m_ValueLabel[(int)ValueState.HP].AddValue.text = string.Format("{0:n0}", curHP);


            // Reward widgets are enabled first, and the final else hides them again when the level
            // grants no reward.
            if ((bool)LvUprewardTexture) {
                LvUprewardTexture.gameObject.SetActive(true);
            }
            if ((bool)LvUprewardLabel) {
                LvUprewardLabel.gameObject.SetActive(true);
            }

            // Gold takes precedence over medals: with GReward 500 and MReward 10, only the gold
            // icon and 500 are shown.
            if (DataTable.Instance.m_mapGunman[curLevel].GReward != 0) {
                //골드
                var IconAsset = Resources.Load("medalshop_icon_gold_5");
                if ((bool)LvUprewardTexture) {
                    LvUprewardTexture.mainTexture = (Texture)IconAsset;
                }
                if ((bool)LvUprewardLabel) {
                    LvUprewardLabel.text = string.Format("{0:n0}", DataTable.Instance.m_mapGunman[curLevel].GReward) + " " + StringDictionary.GetString("골드");
                }
            } else if (DataTable.Instance.m_mapGunman[curLevel].MReward != 0) {
                //훈장
                var IconAsset = Resources.Load("medalshop_icon_medal_5");
                if ((bool)LvUprewardTexture) {
                    LvUprewardTexture.mainTexture = (Texture)IconAsset;
                }
                if ((bool)LvUprewardLabel) {
                    LvUprewardLabel.text = string.Format("{0:n0}", DataTable.Instance.m_mapGunman[curLevel].MReward) + " " + StringDictionary.GetString("훈장");
                }
            } else {
                if ((bool)LvUprewardTexture) {
                    LvUprewardTexture.gameObject.SetActive(false);
                }
                if ((bool)LvUprewardLabel) {
                    LvUprewardLabel.gameObject.SetActive(false);
                }
            }

        }


        if ((bool)BragButton) {
            // The button stays hidden unless a Facebook login is active.
            if (SocialManager.Instance.FacebookLogin == false)
                BragButton.gameObject.SetActive(false);
            else
                BragButton.gameObject.SetActive(true);
        }

    }

    public void Hide() {
        gameObject.SetActive(false);
        GameObjectActive = false;
    }

    public void PushconfirmButton() {
        Hide();
    }

    public void PushBragButton() {
        // The inserted string id is 13046 plus the level, so level 5 reads id 13051, and that
        // string fills the Bragmsg template.
        string text = string.Format(StringDictionary.GetString("Bragmsg"), StringDictionary.GetString(13046 + PlayerInfomation.Instance.Level));
        SocialManager.Instance.RequestBragMessage(text);
    }
}
