/*
 * Fills a player-info popup from singleton player data and data tables, then registers it with
 * BackButtonManager. Show picks one of two layouts. The normal layout reads the stat row keyed by
 * the player's level and the row after it. The max-level layout hides the next-level columns
 * through HideUIForMaxLevel. It then fills the contribution gauge against the grade looked up from
 * the season point total, the win/loss and weekly records, the rank, and a play-time string from
 * GetPlayTime. The victory-message box mirrors GameManager's VictoryMessage; OnEditVictoryMessage
 * sends the edited text through ServerManager and saves the text that comes back.
 */
using UnityEngine;

public class PurchasePlayerLevelInfoPopup : MonoBehaviour
{
    public UISlider PlayerExpGauge;
    public UISlider PlayerContributionGauge;

    public UILabel PlayerExpLabel;
    public UILabel PlayerContributionLabel;
    public UILabel PlayerCurrTurretDamage;
    public UILabel PlayerNextTurretDamage;
    public UILabel PlayerCurrMissileDamage;
    public UILabel PlayerNextMissileDamage;
    public UILabel PlayerCurrHp;
    public UILabel PlayerNextHp;
    public UILabel TopContinousVictoryLabel;
    public UILabel CurrentRankLabel;
    public UILabel WinLoseCountLabel;
    public UILabel TotalPlayTime;
    public UILabel WeeklyRecord;
    public UIInput VictoryMessageEditBox;
    public GameObject EditVictoryMessagePopup;

    public UILabel NextInfoColumLabel;
    public UISprite WeaponInfoArrow;
    public UISprite MissileInfoArrow;
    public UISprite HpInfoArrow;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // The player's Level is used directly as the key of the "current" m_mapGunman row, and
        // Level + 1 as the key of the "next" row.
        int iNextLevel = PlayerInfomation.Instance.Level;

        // A level below the table's row count takes the normal layout; any other level takes the
        // max-level layout. For example, with 50 rows, level 49 comes here and reads the rows
        // keyed 49 and 50.
        if (iNextLevel < DataTable.Instance.m_mapGunman.Count)
        {
            HideUIForMaxLevel(false);

            int iCurrLevelExp = PlayerInfomation.Instance.Exp;
            int iNextLvlRequireExp = DataTable.Instance.m_mapGunman[iNextLevel].XpRequired;

            // The fill is Exp divided by the XpRequired of the Level row, so 300 of 1200 gives
            // 0.25. Both values are cast to float so the integer division does not truncate to 0.
            PlayerExpGauge.sliderValue = (float)iCurrLevelExp / (float)iNextLvlRequireExp;
            PlayerExpLabel.text = iCurrLevelExp.ToString() + "/" + iNextLvlRequireExp.ToString();

            int iCurrTurretDamage = DataTable.Instance.m_mapGunman[iNextLevel].TurretDmg;
            int iNextTurretDamage = DataTable.Instance.m_mapGunman[iNextLevel + 1].TurretDmg;
            int iCurrMissileDamage = DataTable.Instance.m_mapGunman[iNextLevel].MissileDmg;
            int iNextMissileDamage = DataTable.Instance.m_mapGunman[iNextLevel + 1].MissileDmg;
            int iCurrHp = DataTable.Instance.m_mapGunman[iNextLevel].Hp;
            int iNextHp = DataTable.Instance.m_mapGunman[iNextLevel + 1].Hp;

            // "{0:n0}" adds group separators and no decimals under the current culture, so 12345
            // shows as "12,345" in an en-US culture.
            PlayerCurrTurretDamage.text = string.Format("{0:n0}", iCurrTurretDamage);
            PlayerNextTurretDamage.text = string.Format("{0:n0}", iNextTurretDamage);

            PlayerCurrMissileDamage.text = string.Format("{0:n0}", iCurrMissileDamage);
            PlayerNextMissileDamage.text = string.Format("{0:n0}", iNextMissileDamage);

            PlayerCurrHp.text = string.Format("{0:n0}", iCurrHp);
            PlayerNextHp.text = string.Format("{0:n0}", iNextHp);

            VictoryMessageEditBox.text = GameManager.Instance.VictoryMessage;
        }
        else
        {
            HideUIForMaxLevel(true);

            // The gauge is pinned full and both sides of the exp label use the same localized
            // string, because this branch reads no next-level row to measure against.
            string requiredExp = StringDictionary.GetString(1055);

            PlayerExpGauge.sliderValue = 1.0f;
            PlayerExpLabel.text = requiredExp + "/" + requiredExp;

            int turretDamage = DataTable.Instance.m_mapGunman[iNextLevel].TurretDmg;
            int missileDamage = DataTable.Instance.m_mapGunman[iNextLevel].MissileDmg;
            int hp = DataTable.Instance.m_mapGunman[iNextLevel].Hp;

            // Stats at max level use plain ToString without group separators, unlike the normal
            // branch.
            PlayerCurrTurretDamage.text = turretDamage.ToString();
            PlayerCurrMissileDamage.text = missileDamage.ToString();
            PlayerCurrHp.text = hp.ToString();
            VictoryMessageEditBox.text = GameManager.Instance.VictoryMessage;
        }

        int iCurrContribution = PlayerInfomation.Instance.RBattleSeasonPoint;
        // The season point total is mapped to a grade key. When m_mapRewardContribution holds that
        // key, the gauge is measured against that grade's MaxContributionValue.
        int iCurrGrade = GameManager.Instance.GetContributionIndex(iCurrContribution);

        if (DataTable.Instance.m_mapRewardContribution.ContainsKey(iCurrGrade))
        {
            int iCurrGradeMaxContribution = DataTable.Instance.m_mapRewardContribution[iCurrGrade].MaxContributionValue;

            if (PlayerContributionGauge)
            {
                // Above the grade maximum, the gauge is pinned at 1 and a fixed localized string
                // replaces the count. At or below it, the fraction is shown, so 450 of 600 gives
                // 0.75 and "450/600".
                if (iCurrContribution > iCurrGradeMaxContribution)
                {
                    PlayerContributionGauge.sliderValue = 1.0f;

                    if (PlayerContributionLabel)
                    {
                        PlayerContributionLabel.text = string.Format(StringDictionary.GetString(1067));
                    }
                }
                else
                {
                    PlayerContributionGauge.sliderValue = (float)iCurrContribution / (float)iCurrGradeMaxContribution;
                    if (PlayerContributionLabel)
                    {
                        PlayerContributionLabel.text = iCurrContribution.ToString() + "/" + iCurrGradeMaxContribution.ToString();
                    }
                }
            }
        }
        else
        {
            // When the grade key is absent, the gauge is measured against the MinContributionValue
            // of the fixed entry 95001 instead.
            int iNextRankMinContribution = DataTable.Instance.m_mapRewardContribution[95001].MinContributionValue;
            
            PlayerContributionGauge.sliderValue = (float)iCurrContribution / (float)iNextRankMinContribution;
            if (PlayerContributionLabel)
            {
                PlayerContributionLabel.text = iCurrContribution.ToString() + "/" + iNextRankMinContribution.ToString();
            }
        }
	
	    // The label shows the larger of the current and top streaks, so a current streak of 7 over
	    // a stored top of 5 shows 7.
	    int iContinousKillCount = PlayerInfomation.Instance.PVP_ConsecutiveVictory > PlayerInfomation.Instance.PVP_TopConsecutiveVictory? PlayerInfomation.Instance.PVP_ConsecutiveVictory: PlayerInfomation.Instance.PVP_TopConsecutiveVictory;
	    TopContinousVictoryLabel.text = iContinousKillCount.ToString();
	
        // Each record line is built as count, localized suffix, count, localized suffix, joined by
        // single spaces.
        WinLoseCountLabel.text = PlayerInfomation.Instance.TotalVictoryCount + " " + StringDictionary.GetString("전적_승") + " " +
                                    PlayerInfomation.Instance.TotalDefeatCount + " " + StringDictionary.GetString("전적_패");

        // Rank is read from GameManager's TempPlayerInfomation, not from PlayerInfomation.
        CurrentRankLabel.text = GameManager.Instance.TempPlayerInfomation.Rank.ToString();

        WeeklyRecord.text = PlayerInfomation.Instance.WeeklyVictoryCount.ToString() + " " + StringDictionary.GetString("전적_승") + " " +
                                    PlayerInfomation.Instance.WeeklyDefeatCount.ToString() + " " + StringDictionary.GetString("전적_패");

        TotalPlayTime.text = GetPlayTime();

        // Registration comes last, after every field is filled. Hide calls
        // BackButtonManager.OnHide to undo it.
        BackButtonManager.Register(UIDepth.PLAYER_INFO, this);
    }

    /// <summary>
    /// Close only deactivates the object and does not call BackButtonManager.OnHide, unlike Hide.
    /// </summary>
    public void Close()
    {
        LogManager.ShowLog("PurchasePlayerLevelInfoPopup.Hide()");
        gameObject.SetActive(false);
    }

    public void Hide()
    {
        BackButtonManager.OnHide();

        LogManager.ShowLog("PurchasePlayerLevelInfoPopup.Hide()");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Passing true hides the three arrows and the three next-value labels; passing false shows
    /// them. Each reference is null-checked, so an unassigned widget is skipped.
    /// </summary>
    private void HideUIForMaxLevel(bool IsMaxLevel = false)
    {
        if (WeaponInfoArrow != null)
        {
            WeaponInfoArrow.gameObject.SetActive(!IsMaxLevel);
        }
        if (MissileInfoArrow != null)
        {
            MissileInfoArrow.gameObject.SetActive(!IsMaxLevel);
        }
        if (HpInfoArrow != null)
        {
            HpInfoArrow.gameObject.SetActive(!IsMaxLevel);
        }

        if (PlayerNextTurretDamage != null)
        {
            PlayerNextTurretDamage.gameObject.SetActive(!IsMaxLevel);
        }
        if (PlayerNextMissileDamage != null)
        {
            PlayerNextMissileDamage.gameObject.SetActive(!IsMaxLevel);
        }
        if (PlayerNextHp != null)
        {
            PlayerNextHp.gameObject.SetActive(!IsMaxLevel);
        }
    }

    private string GetPlayTime()
    {
        string strToAttach;

        int iTotalSecond = PlayerInfomation.Instance.TotalPlayTime;

        // Total seconds are split into hours, minutes and seconds by integer division, so 3725
        // gives 1 hour, 2 minutes and 5 seconds.
        int iHour = iTotalSecond / 3600;
        int iMinute = ( iTotalSecond - ( 3600 * iHour ) ) / 60;
        int iSecond = iTotalSecond - ( 3600 * iHour ) - ( 60 * iMinute );

        strToAttach = string.Empty;
        // The hour and minute parts are left out when they are zero, but seconds always appear.
        // With no hours, the string starts with a space, because the minute and second parts each
        // begin with one; 65 seconds gives " 1 <minute unit> 5 <second unit>".
        if( iHour > 0 )
        {
            strToAttach += iHour.ToString() + " " + StringDictionary.GetString( "시간_시" );

        }
        if( iMinute > 0 )
        {
            strToAttach += " " + iMinute.ToString() + " " + StringDictionary.GetString( "시간_분" );
        }
        strToAttach += " " + iSecond.ToString()  + " " + StringDictionary.GetString( "시간_초" );

        return strToAttach;
    }

    /// <summary>
    /// The box is refreshed from the stored message before the popup opens, so text typed earlier
    /// but never submitted is overwritten.
    /// </summary>
    public void Show_InputVictoryMessagePopup()
    {
        if (EditVictoryMessagePopup)
        {
            VictoryMessageEditBox.text = GameManager.Instance.VictoryMessage;
            EditVictoryMessagePopup.SetActive(true);
        }
    }

    public void Hide_EditVictoryMessagePopup()
    {
        if (EditVictoryMessagePopup)
        {
            EditVictoryMessagePopup.SetActive(false);
        }
    }

    public void OnEditVictoryMessage()
    {
        LogManager.ShowLog("OnEditVictoryMessage()");
        if (VictoryMessageEditBox)
        {
            // A trace line is appended to GameMessage only while EnableGameMessage is set.
            if (GameManager.Instance.EnableGameMessage)
            {
                GameManager.Instance.GameMessage += "OnEditVictoryMessage( ";
                GameManager.Instance.GameMessage += VictoryMessageEditBox.text;
                GameManager.Instance.GameMessage += " )\n";
            }


            string strModifiedVictoryMessage = VictoryMessageEditBox.text;
            // The text is passed by ref. Whatever RegisterVictoryMessage leaves in it is written
            // back to the box, to GameManager and to the saved settings.
            ServerManager.Instance.RegisterVictoryMessage(ref strModifiedVictoryMessage);
            VictoryMessageEditBox.text = strModifiedVictoryMessage;

            GameManager.Instance.VictoryMessage = VictoryMessageEditBox.text;
            GameManager.Instance.SaveSettings();
        }
    }
}
