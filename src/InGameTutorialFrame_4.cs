using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fourth in-game tutorial: the special missile. After the talk, the player gets one special
/// missile; a hit wins the battle (AirCraft ends it), a miss gives the missile back (MissileMove
/// sets EventFrameStep to -1 in the post event scene). The enemy can't bring the player down.
/// </summary>
public class InGameTutorialFrame_4 : InGameEventFrame
{
    const int MAXPreTalkCnt = 2;

    const string strKeyString = "FTE_Tutorial_124_00";

    public InGameTutorialFrame_4()
    {
        strUrl = "InGameTutorialFrame_4";
        _nTutorialIndex = 4;

        _ProcessResultList = new List<bool>();

        for (int i = 0; i < 6; ++i)
        {
            _ProcessResultList.Add(false);
        }
    }

    public override int Initialize()
    {
        LogManager.ShowLogWarning(strUrl + " :: Initialize");
        Time.timeScale = 1.0f;
        InGameTutorialSceneFrame.Instance.StopCountDownForBattle();

        int nNextStepIndex = EventFrameStep + 1;
        string strData = StringDictionary.GetString(strKeyString + (nNextStepIndex).ToString());

        InGameTutorialSceneFrame.Instance.ShowTalkMessage(strData, false);

        return 1;
    }

    public override int PreEventScene()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            EventFrameStep++;

            int nNextStepIndex = EventFrameStep + 1;
            string strData = StringDictionary.GetString(strKeyString + nNextStepIndex.ToString());

            InGameTutorialSceneFrame.Instance.ShowTalkMessage(strData, true);
        }

        if (EventFrameStep >= MAXPreTalkCnt)
        {
            InGameTutorialSceneFrame.Instance.Hide();
            InGameTutorialSceneFrame.Instance.StartCountDownForBattle();

            GiveSpecialMissile();

            EventFrameStep = 0;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Waits for the special missile: MissileLauncher marks this step's result when it fires.
    /// </summary>
    public override int InGameCheckEvent()
    {
        if (_ProcessResultList[(int)EInGameEventStep.EInGameCheckEvent])
        {
            bIsClear = true;
            EventFrameStep = 0;
            return 1;
        }

        return 0;
    }

    public override int InGameEventProcess()
    {
        // The missile flies; what happens is seen in the post event scene.
        return 1;
    }

    public override int PostEventScene()
    {
        // Hit: AirCraft raised IsPlayerWin and ended the battle.
        if (InGameTutorialSceneFrame.Instance.IsPlayerWin)
        {
            if (_ProcessResultList[(int)EInGameEventStep.EPostEventScene] == false)
            {
                _ProcessResultList[(int)EInGameEventStep.EPostEventScene] = true;

                int nNextStepIndex = MAXPreTalkCnt + 1;
                string strData = StringDictionary.GetString(strKeyString + nNextStepIndex.ToString());

                InGameTutorialSceneFrame.Instance.ShowGuideGirlImage(strData);
            }
            return 1;
        }

        // Miss: the missile comes back and the check starts again.
        if (EventFrameStep == -1)
        {
            EventFrameStep = 0;
            _ProcessResultList[(int)EInGameEventStep.EInGameCheckEvent] = false;

            int nNextStepIndex = MAXPreTalkCnt + 2;
            string strData = StringDictionary.GetString(strKeyString + nNextStepIndex.ToString());
            InGameTutorialSceneFrame.Instance.ShowTalkMessage(strData, true);

            GiveSpecialMissile();

            return -2;
        }

        return 0;
    }

    public override int End()
    {
        fElapseTime += Time.deltaTime;

        bool bResult = fElapseTime >= 5.0f;

        if (fElapseTime > 1.0f)
            bResult = Input.GetButtonDown("Fire1");

        if (bResult)
        {
            return 1;
        }

        return 0;
    }

    void GiveSpecialMissile()
    {
        MissileLauncher launcher = GameManager.Instance.PlayerMissileLauncherScript;
        if (launcher == null)
        {
            return;
        }
        launcher.SpecialMissileCount = 1;

        int nMissileIndex = PlayerInfomation.Instance.EquipItem4;
        string strSprite = string.Empty;
        if (DataTable.Instance.m_mapItemMissile.ContainsKey(nMissileIndex))
        {
            strSprite = DataTable.Instance.m_mapItemMissile[nMissileIndex].Sresource;
        }
        InGameTutorialSceneFrame.Instance.ShowItemUI(4, strSprite, launcher.SpecialMissileCount, GameManager.Instance.BattleUI.gameObject);
    }
}
