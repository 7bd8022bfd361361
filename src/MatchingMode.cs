/*
 * Fills one matching-mode display slot with a player's profile, pilot card, turret, fighter,
 * missile, league rank, win streak, play count and team or pilot marks. Each setter is called on
 * its own and writes only its own widgets. Sprite names are looked up in DataTable, with a fixed
 * default sprite used when a table entry or atlas sprite is missing. Most widget references are
 * optional and skipped when unassigned. The three WarMark textures are shared by
 * SetWarMarkTexture, SetPilotTexture and HidePilotTexture, so whichever of these runs last decides
 * what those textures show.
 */
using UnityEngine;
using System;
using static MatchingUI;


/// <summary>
/// 대전모드별 정보, 모드정보 및 매칭정보 컨트롤 
/// </summary>
public class MatchingMode : MonoBehaviour
{
    public GameObject					DisplayMatchingInfoObject;			// 대전가능한 디스플레이그룹 오브젝트

    public MatchingModeTag				MatchingIndex;						// 매칭타입 저장

    public UISprite						DisplayInfoPilotSprite;				// 파일럿 스프라이트 저장
    /// <summary>
    /// Its colour is set in SetDisplayInfo from PilotCard.GetBackgroundColor for the pilot card
    /// rank, matching the colour used in the popup.
    /// </summary>
    public UISprite						DisplayInfoPilotBgSprite;			// 파일럿 스프라이트 저장
    public UILabel						DisplayInfoNickLabel;				// 닉네임 라벨
    public UISprite						DisplayInfoLevelSprite;				// 레벨심볼
    public UITexture					DisplayProfileImage;				// 패널
    public UISprite						DisplayInfoMachingegunSprite;		// 포탑 스프라이트
    public UILabel						DisplayTurretLevelLabel;            // 포탑 레벨
    public UISprite						DisplayFighterSprite;				// 전투기
    public UILabel						DisplayFighterLevelLabel;           // 전투기 레벨
    public UILabel						DisplayInfoContinousLabel;			// 연승수 라벨
    public UISprite						DisplayMissileSprite;

    public UISprite						LeagueLevelSprite;					// 리그 레벨 심볼
    public UILabel						LeagueRankLabel;					// 리그 순위 라벨
    public UILabel						PlayCountLabel;						// 플레이 횟수
    public UISprite						FighterRankSprite;					// 전투기 랭크 아이콘


    //갈라 매칭 정보
    public UILabel						InnerMedalRankLabel;
    /// <summary>
    /// Each normal/rare pair is shown one at a time: the pilot pair switches to rare above card
    /// rank 5, and the skin pair switches above rank 10.
    /// </summary>
    public GameObject					PilotNormalStarObject;
    public GameObject					PilotRareStarObject;
    public UILabel						PilotNormalEnchantCountLabel;
    public UILabel						PilotRareEnchantCountLabel;
    public GameObject					SkinNormalStarObject;
    public GameObject					SkinRareStarObject;
    public UILabel						SkinNormalEnchantCountLabel;
    public UILabel						SkinRareEnchantCountLabel;

    /// <summary>
    /// SetWarMarkTexture uses only the first two marks for team textures, while SetPilotTexture can
    /// load any of the three.
    /// </summary>
    public UITexture						WarMark1;
    public UITexture						WarMark2;
    public UITexture						WarMark3;

    public UILabel						FighterCount;

    public void Show()
    {
        // With no display group assigned, Show and Hide do nothing.
        if(!DisplayMatchingInfoObject)
            return;
        DisplayMatchingInfoObject.SetActive(true);
    }

    public void Hide()
    {
        if(!DisplayMatchingInfoObject)
            return;
        DisplayMatchingInfoObject.SetActive(false);
    }

    /// <summary>
    /// Sets the nickname, profile image, pilot card sprite with its star and enchant count, and
    /// level mark. Each widget is written only when it is assigned. NullHide is passed unchanged to
    /// GameManager's URL loader.
    /// </summary>
    public void SetDisplayInfo(string strnick, string profileTextureUrl, int nLevel, string strPilotCardSpriteName, int nPCardRank, Texture texture=null, bool NullHide = false)
    {
        if (DisplayInfoNickLabel)
        {
            DisplayInfoNickLabel.text = strnick;
        }


        if (DisplayProfileImage)
        {
			// An already loaded texture takes priority, and the URL is loaded only when no texture
			// is passed in.
			if(texture==null)
			{
	            GameManager.Instance.LoadUITextureFromURL(profileTextureUrl, DisplayProfileImage, NullHide, true);
			}
			else
			{
				DisplayProfileImage.mainTexture = texture;
			}
        }

        if (DisplayInfoPilotSprite)
        {
            bool bEnable = false;
            // A null or empty sprite name hides the pilot sprite and, in the else branch below,
            // both pilot stars.
            if(!string.IsNullOrEmpty(strPilotCardSpriteName))
            {
                bEnable = true;
                DisplayInfoPilotSprite.spriteName = strPilotCardSpriteName;
            }
            DisplayInfoPilotSprite.gameObject.SetActive(bEnable);

            if(bEnable)
            {
                if( nPCardRank > 0)
                {
                    // Ranks 1–5 use the normal star and 6 and above the rare star. For example,
                    // rank 7 shows only the rare star. Both count labels receive the same number,
                    // "7", whichever star is visible.
                    bool isRare = (nPCardRank > 5) ? true : false;
                    if(PilotNormalStarObject)
                        PilotNormalStarObject.gameObject.SetActive((bEnable && !isRare));
                    if(PilotNormalEnchantCountLabel)
                        PilotNormalEnchantCountLabel.text = nPCardRank.ToString();
                    if(PilotRareStarObject)
                        PilotRareStarObject.gameObject.SetActive((bEnable && isRare));
                    if(PilotRareEnchantCountLabel)
                        PilotRareEnchantCountLabel.text = nPCardRank.ToString();
                }
                else
                {

                    // A rank of 0 or below shows no star, but the background below is still tinted
                    // for that rank.
                    if (PilotNormalStarObject)
                        PilotNormalStarObject.gameObject.SetActive(false);
                    if (PilotRareStarObject)
                        PilotRareStarObject.gameObject.SetActive(false);
                }
                // popup시와 동일하게 Color적용.
                if(DisplayInfoPilotBgSprite)
                {
                    DisplayInfoPilotBgSprite.color = PilotCard.GetBackgroundColor(nPCardRank);
                }
            }
            else
            {
                if (PilotNormalStarObject)
                    PilotNormalStarObject.gameObject.SetActive(bEnable);
                if (PilotRareStarObject)
                    PilotRareStarObject.gameObject.SetActive(bEnable);
            }
        }

        if (DisplayInfoLevelSprite)
        {
            GameManager.Instance.SetLevelMarkSprite(DisplayInfoLevelSprite, nLevel);
        }
    }

    /// <summary>
    /// Shows the turret icon and level text. The icon name comes from the turret table, and the
    /// default class-1 slot sprite is used when the index is not in the table or the atlas has no
    /// sprite of that name.
    /// </summary>
    public void SetDisplayTurretInfo(int turretindex, string strturretlevel)
    {
        // 포탑

        string tSprite = "common_slot_turret_class1";
        
        if(DataTable.Instance.m_mapTurretData.ContainsKey(turretindex))
        {
            tSprite = DataTable.Instance.m_mapTurretData[turretindex].Sresource;
            GameManager.Instance.DisplayLog("Found turretsprite (" + turretindex  +")_"+ tSprite);
        }
        else
        {
            GameManager.Instance.DisplayLog("SetDisplayTurretInfo() - Not Found Turret Sprite( Turret Index: " + turretindex + " )");
        }

        if (DisplayInfoMachingegunSprite)
        {
            // The name is checked against the atlas before it is assigned, so a table entry with
            // no matching sprite still falls back to the default.
            UIAtlas.Sprite sp = DisplayInfoMachingegunSprite.atlas.GetSprite(tSprite);
            if (sp != null)

            {
                DisplayInfoMachingegunSprite.spriteName = tSprite;
            }
            else
            {
                DisplayInfoMachingegunSprite.spriteName = "common_slot_turret_class1";
                GameManager.Instance.DisplayLog("SetDisplayTurretInfo() - Not Found Turret Sprite( Sprite Name: " + tSprite + " )");
            }
        }

        if (DisplayTurretLevelLabel)
        {
            DisplayTurretLevelLabel.text = strturretlevel;
        }
    }

    /// <summary>
    /// Finds the item in the fighter table first and falls back to the skin table keyed by
    /// Fighterindex. That item's Rank sets the rank icon. The icon sprite uses the same atlas check
    /// and default fallback as the turret method.
    /// </summary>
    public void SetDisplayFighterInfo(int Fighterindex, string strFighterlevel, int skinIndex = 0)
    {
        // 전투기

        string fSprite = "icon_fighter_01-a";

        CItemBase fBase = null;

        if (DataTable.Instance.m_mapItemFighter.ContainsKey(Fighterindex))
        {
            fBase = DataTable.Instance.m_mapItemFighter[Fighterindex];
            
            // A skinIndex that is a key in the skin table replaces the fighter's own sprite. The
            // rank icon still comes from the fighter entry.
            if(DataTable.Instance.m_AllSkinData.ContainsKey(skinIndex))
            {
                fSprite = DataTable.Instance.m_AllSkinData[skinIndex].Sresource;
            }
            else
            {
                fSprite = fBase.Sresource;
            }
        }
        else if (DataTable.Instance.m_AllSkinData.ContainsKey(Fighterindex))
        {
            fBase = DataTable.Instance.m_AllSkinData[Fighterindex];
            fSprite = fBase.Sresource;
        }

        if (fBase != null)
        {           
            if(FighterRankSprite)
            {
                string strSprite = "icon_aircraft_lv_01";
                // Ranks map from C=01 up to U=06. Any rank string not listed also gets the 06
                // icon, for example "Z" gives icon_aircraft_lv_06.
                switch (fBase.Rank)
                {
                case "C":
                    strSprite = "icon_aircraft_lv_01";
                    break;
                case "B":
                    strSprite = "icon_aircraft_lv_02";
                    break;
                case "A":
                    strSprite = "icon_aircraft_lv_03";
                    break;
                case "S":
                    strSprite = "icon_aircraft_lv_04";
                    break;
                case "SS":
                    strSprite ="icon_aircraft_lv_05";
                    break;
                case "U":
                    strSprite = "icon_aircraft_lv_06";
                    break;
                default:
                    strSprite = "icon_aircraft_lv_06";
                    break;
                }
                
                FighterRankSprite.spriteName = strSprite;
            }
        }
        else
        {
            // With no entry in either table, the rank icon is left as it was and the fighter
            // sprite falls back to the default.
            GameManager.Instance.DisplayLog("SetDisplayFighterInfo() - Not Found Fighter Sprite( Fighter Index: " + Fighterindex + " )");
        }

        if (DisplayFighterSprite)
        {
            UIAtlas.Sprite sp = DisplayFighterSprite.atlas.GetSprite(fSprite);
            if (sp != null)
            {
                DisplayFighterSprite.spriteName = fSprite;
            }
            else
            {
                DisplayFighterSprite.spriteName = "icon_fighter_01-a";
                GameManager.Instance.DisplayLog("SetDisplayFighterInfo() - Not Found Fighter Sprite( Sprite Name: " + fSprite + " )");
            }
        }

        if (DisplayFighterLevelLabel)
        {
            DisplayFighterLevelLabel.text = strFighterlevel;
        }
    }

    //갈라 정보
    public void SetStarSprite(int SkinIndex)
    {
        SetRankStarSprite( SkinIndex );
    }

    /// <summary>
    /// Shows the missile sprite when the index has an item-table entry. Otherwise it hides the
    /// missile widget.
    /// </summary>
    public void SetMissileSprite(int nMissileIndex)
    {
        string spriteName;
        if(!DataTable.Instance.m_mapItemBase.ContainsKey(nMissileIndex))
        {
            spriteName = "empty_noitem_missile";
        }
        else
        {
            // Index 5000000 is handled like an index missing from the table, so it hides the
            // widget.
            if (nMissileIndex != 5000000)
            {
                spriteName = DataTable.Instance.m_mapItemBase[nMissileIndex].Sresource;
            }
            else
            {
                spriteName = "empty_noitem_missile";
            }
        }

        if (DisplayMissileSprite)
        {
            // The check works on the resulting name, so an item whose Sresource is
            // "empty_noitem_missile" is hidden too.
            if (spriteName != "empty_noitem_missile")
            {
                DisplayMissileSprite.gameObject.SetActive(true);
                DisplayMissileSprite.spriteName = spriteName;
            }
            else 
            {
                DisplayMissileSprite.gameObject.SetActive(false);
            }            
        }
    }

    public void SetDisplayCVCInfo(int nCVCCount)
    {
        if (DisplayInfoContinousLabel)
        {
            DisplayInfoContinousLabel.text = nCVCCount.ToString();
        }
    }

    /// <summary>
    /// Sets the league medal icon, the inner medal number and the ordinal rank text. All of it sits
    /// inside the LeagueLevelSprite check, so nothing changes when that sprite is unassigned,
    /// including the rank label.
    /// </summary>
    public void SetDisplayLeagueInfo(int nLeagueId, int nrank)
    {
        GameManager.Instance.DisplayLog("SetDisplayLeagueInfo : " + nrank);

        if (LeagueLevelSprite)
        {
            string fSprite = "GlobalRank_list_icon_4";
            if(InnerMedalRankLabel)
            {
                InnerMedalRankLabel.gameObject.SetActive(true);
                InnerMedalRankLabel.text = nrank.ToString();
            }
            
            // Only ranks 1–9 show the medal sprite. Ranks 1–3 get their own icon and suffix and
            // hide the inner number.
            if(nrank < 10 && nrank > 0)
            {
                if (LeagueLevelSprite)
                {
                    LeagueLevelSprite.gameObject.SetActive(true);
                }
                switch (nrank)
                {
                case 1:
                    fSprite = "GlobalRank_list_icon_1";
                    if(InnerMedalRankLabel)
                    {
                        InnerMedalRankLabel.gameObject.SetActive(false);
                    }

                    if(LeagueRankLabel)
                    {
                        LeagueRankLabel.text = String.Format("{0:n0}{1}", nrank, StringDictionary.GetString("st"));
                    }

                    break;
                case 2:
                    fSprite = "GlobalRank_list_icon_2";
                    if(InnerMedalRankLabel)
                    {
                        InnerMedalRankLabel.gameObject.SetActive(false);
                    }

                    if(LeagueRankLabel)
                    {
                        LeagueRankLabel.text = String.Format("{0:n0}{1}", nrank, StringDictionary.GetString("nd"));
                    }

                    break;
                case 3:
                    fSprite = "GlobalRank_list_icon_3";
                    if(InnerMedalRankLabel)
                    {
                        InnerMedalRankLabel.gameObject.SetActive(false);
                    }

                    if(LeagueRankLabel)
                    {
                        LeagueRankLabel.text = String.Format("{0:n0}{1}", nrank, StringDictionary.GetString("rd"));
                    }

                    break;
                // Ranks 4–9 share icon 4, with the rank number drawn inside it and the "th"
                // suffix, for example 5 gives "5" plus the "th" string.
                default :
                    fSprite = "GlobalRank_list_icon_4";
                    if(InnerMedalRankLabel)
                    {
                        InnerMedalRankLabel.gameObject.SetActive(true);
                        InnerMedalRankLabel.text = nrank.ToString();
                    }

                    if(LeagueRankLabel)
                    {
                        LeagueRankLabel.text = String.Format("{0:n0}{1}", nrank, StringDictionary.GetString("th"));
                    }

                    break;
                }
            }
            else
            {
                // Rank 0 shows the no-rank string. Any other value outside 1–9, such as 10 or a
                // negative number, gets the "th" suffix. In both cases the medal and inner number
                // are hidden.
                if(LeagueRankLabel)
                {
                    if(nrank != 0)
                    {
                        LeagueRankLabel.text = String.Format("{0:n0}{1}", nrank, StringDictionary.GetString("th"));
                    }
                    else
                    {
                        LeagueRankLabel.text = StringDictionary.GetString("순위없음");
                    }
                }
                
                if(LeagueLevelSprite)
                {
                    LeagueLevelSprite.gameObject.SetActive(false);
                }

                if(InnerMedalRankLabel)
                {
                    InnerMedalRankLabel.gameObject.SetActive(false);
                    InnerMedalRankLabel.text = nrank.ToString();
                }
            }

            // The sprite name is assigned even when the medal is hidden, and for out-of-range
            // ranks it stays icon 4.
            LeagueLevelSprite.spriteName = fSprite;
        }

    }

    public void SetDisplayPlayCount(string strCount)
    {
        if (PlayCountLabel)
        {
            PlayCountLabel.text = strCount;
        }
    }

    /// <summary>
    /// Picks the normal or rare skin star and writes the enchant count. Levels above 10 are rare
    /// and show the level minus 10, for example 13 gives rare with "3", while 4 gives normal with
    /// "4".
    /// </summary>
    void SetRankStarSprite(int RankLevel = 0)
    {
        int starIndex = 0;
        bool isRare = false;

        if (RankLevel > 10)
        {
            isRare = true;
            OnSetStarLevel(isRare);
            starIndex = RankLevel - 10;
            if (SkinRareStarObject)
            {
                SkinRareStarObject.gameObject.SetActive(true);
                SkinRareEnchantCountLabel.text = starIndex.ToString();
            }
        }
        else
        {
            OnSetStarLevel(isRare);
            starIndex = RankLevel;
            if (SkinNormalStarObject)
            {
                SkinNormalStarObject.gameObject.SetActive(true);
                SkinNormalEnchantCountLabel.text = starIndex.ToString();
            }
        }

        // These final toggles make sure only one of the two stars stays active, whichever was
        // shown before.
        if (SkinRareStarObject)
        {
            SkinRareStarObject.gameObject.SetActive(isRare);
        }
        if (SkinNormalStarObject)
        {
            SkinNormalStarObject.gameObject.SetActive(!isRare);
        }
    }
    
    void OnSetStarLevel(bool IsRare)
    {
    }
    void OnSetStarSprite(bool Enable1 = false, bool Isbig1 = false, bool Enable2 = false, bool Isbig2 = false, bool Enable3 = false, bool Isbig3 = false, bool Enable4 = false, bool Isbig4 = false, bool Enable5 = false, bool Isbig5 = false)
    {
    }

    /// <summary>
    /// Shows team marks in an order set by region, or hides both marks when show is false or region
    /// is 0. Nothing happens unless both WarMark1 and WarMark2 are assigned.
    /// </summary>
    public void SetWarMarkTexture(bool show = false, int region = 0 )
    {
        if (WarMark1 && WarMark2)
        {
            if (show && region != 0 )
            {
                if (WarMark1) WarMark1.gameObject.SetActive(true);
                if (WarMark2) WarMark2.gameObject.SetActive(true);

                // Region 1 puts team A on the first mark and team B on the second, and region 2
                // swaps them. Any other non-zero region shows the marks with the textures they
                // already had.
                if (region == 1)
                {
                    Texture texture = Resources.Load("vs_mainboard_teamA") as Texture;
                    if (WarMark1) WarMark1.mainTexture = texture;
                    texture = Resources.Load("vs_mainboard_teamB") as Texture;
                    if (WarMark2) WarMark2.mainTexture = texture;
                }
                else if (region == 2)
                {
                    Texture texture = Resources.Load("vs_mainboard_teamB") as Texture;
                    if (WarMark1) WarMark1.mainTexture = texture;
                    texture = Resources.Load("vs_mainboard_teamA") as Texture;
                    if (WarMark2) WarMark2.mainTexture = texture;
                }
            }
            else
            {
                if (WarMark1) WarMark1.gameObject.SetActive(false);
                if (WarMark2) WarMark2.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loads a Resources texture into mark 0, 1 or 2 and shows it. Any other index does nothing. If
    /// the path is not found, Resources.Load returns null and the texture is cleared.
    /// </summary>
    public void SetPilotTexture(int iIndex, string strTexture, bool bIsReversal )
    {
        Quaternion rotate;
        // A 180° turn around the Y axis mirrors the texture horizontally. Otherwise the rotation
        // is reset to identity.
        if (bIsReversal)
            rotate = Quaternion.AngleAxis(180.0f, new Vector3(0, 1, 0));
        else
            rotate = Quaternion.identity;
        switch (iIndex)
        {
        case 0:
            if (WarMark1)
            {
                WarMark1.mainTexture = Resources.Load(strTexture) as Texture;
                
                WarMark1.gameObject.SetActive(true);
                WarMark1.transform.rotation = rotate;
            }
            break;
        case 1:
            if (WarMark2)
            {
                WarMark2.mainTexture = Resources.Load(strTexture) as Texture;
                WarMark2.gameObject.SetActive(true);
                WarMark2.transform.rotation = rotate;
            }
            break;
        case 2:
            if (WarMark3)
            {
                WarMark3.mainTexture = Resources.Load(strTexture) as Texture;
                WarMark3.gameObject.SetActive(true);
                WarMark3.transform.rotation = rotate;
            }
            break;
        }
    }
    /// <summary>
    /// Hides all three marks, including any set by SetWarMarkTexture.
    /// </summary>
    public void HidePilotTexture()
    {
        WarMark1.gameObject.SetActive(false);
        WarMark2.gameObject.SetActive(false);
        WarMark3.gameObject.SetActive(false);
    }

    /// <summary>
    /// Prefixes the count with "x", for example 3 gives "x3".
    /// </summary>
    public void SetFighterCountLabel(int iFighterCount)
    {
        if( FighterCount )
            FighterCount.text = "x"+iFighterCount.ToString();
    }


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
