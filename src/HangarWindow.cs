/*
 * Drives a hangar screen that lists fighters or turrets by rank tab and shows the selected item's
 * name, levels, 3D model, skins, stat sliders and buy, equip or upgrade button, and it sends the
 * purchase and equip requests. Reset sets the current item and rank, then BuildRankList fills
 * every HangarTabButton's lists from DataTable, keeping items allowed by display type, ownership
 * and platform. SetWindowImage then updates the labels and the 3D display stage, and calls
 * SetAttribute, SetButton and RefreshList in that order. The list itself is built one row per
 * frame by the SetItemList coroutine, which raises bSetRankListProcess so tab clicks and the
 * see-all button are ignored until it finishes. CurrItem, CurrRankTap, SeeAll and PrevRankTap are
 * shared state that decide whether the list is rebuilt or only refreshed, and CurrHangarWindowType
 * picks the fighter or turret table everywhere. Update keeps the 3D camera viewport and an
 * accelerometer-driven background offset in step every frame.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Linq;
using UnityEngine;

/// <summary>
/// The serialized references are expected to be wired in the scene, because most methods
/// dereference Backboard, MeshPosition_x, MeshPosition_y, panel, ListViewScrollBar and the
/// List_position objects without checking them for null.
/// </summary>
public class HangarWindow : MonoBehaviour
{    
    public UILabel itemname;
    public UILabel FirstElementlabel;
    public UILabel SecondElementlabel;

    /// <summary>
    /// Written only by SetLockMark and passed on by SetSkinStateInfo, so the skin panel shows the
    /// same locked state as the buy button.
    /// </summary>
    bool IsLock = false;
    public GameObject UnLockDescription;
    public UISprite UnLockSprite;
    public UILabel UnLockDescriptionLabel;
    /// <summary>
    /// Cached copy of the last lock text given to SetLockMark; the skin panel reads it, so it
    /// reflects whatever SetButton last decided for CurrItem.
    /// </summary>
    string strUnLockDescription = string.Empty;

    public GameObject Backboard;
    public UIButton UpgradeButton;
    public GameObject AllSeeButton;

    public UIPanel panel;
    public UIDraggablePanel DragablePanel;
    /// <summary>
    /// Entries are indexed by the ButtonType values: 0 gold buy, 1 medal buy, 2 equipped, 3 use,
    /// and entry EventButtonIndex holds the sale or event button. SetButtonImage shows at most one
    /// of them at a time.
    /// </summary>
    public List<ButtonObject> ButtonSet = new List<ButtonObject>();
    public UIGrid HangarListViewGridUI;
    public UIScrollBar ListViewScrollBar;
    /// <summary>
    /// Rows currently in the scroll list; Update reads its count to decide whether the scroll bar
    /// can be dragged, and ClearHangarList empties it.
    /// </summary>
    public List<HangarListViewItem> ArrHangarListViewItem = new List<HangarListViewItem>();
    /// <summary>
    /// Row drawn with the focus highlight; SetItemList and RefreshListforeach move it to the row
    /// whose item matches CurrItem.
    /// </summary>
    public HangarListViewItem CurrFocusHangarListViewItem = new HangarListViewItem();

    /// <summary>
    /// Set to true by BuildRankList.
    /// </summary>
    private bool bBuildRankList = false;
    /// <summary>
    /// True while SetItemList is running; SetCurrTabState and PushAllSee return at once while it is
    /// set, so a second list build cannot start on top of the first. Reset clears it before
    /// building.
    /// </summary>
    private bool bSetRankListProcess = false;

    /// <summary>
    /// Two corner markers whose positions, added to their parents' local positions, give the
    /// top-left and bottom-right of the 3D preview area used by CalcHangarPerspectivecameraRect.
    /// </summary>
    public GameObject MeshPosition_x;
    public GameObject MeshPosition_y;

    /// <summary>
    /// Markers whose y offsets set the height of the list's clipping area and scroll bar
    /// background.
    /// </summary>
    public GameObject List_position_top;
    public GameObject List_position_bottom;
    
    CItemBase CurrItem = null;  
    /// <summary>
    /// Button type last passed to SetButtonImage; Pushbutton switches on it to decide what a press
    /// does.
    /// </summary>
    int CurrButtonType = 0;
    /// <summary>
    /// Only compared with CurrRankTap in SetWindowImage; any value that is not a rank index forces
    /// the next call to rebuild the list, and PushAllSee sets it back to 99 for that reason.
    /// </summary>
    int PrevRankTap = 99; //최초에 초기화 시키기 위해

    /// <summary>
    /// Index into ButtonSet of the button used for sale prices and event items.
    /// </summary>
    const int EventButtonIndex = 4;

    public GameObject ButtonSetObject;
    public GameObject SkinButtonSetObject;

    public Transform BackgroundTexture;
    Vector3 BackgroundTextureDefaultPos = Vector3.zero;
    /// <summary>
    /// Chooses the fighter or turret data table in every method; it is not changed by this class.
    /// </summary>
    public HangarWindowType CurrHangarWindowType = HangarWindowType.Fighter;
	
    /// <summary>
    /// Index of the selected rank tab, one of the RankTAG values, used directly as an index into
    /// HangarTabButtonList.
    /// </summary>
    public int CurrRankTap=0;


    public enum HangarWindowType
    {
        Fighter = 0,
        Turret = 1
    };

    /// <summary>
    /// Values 0 to 5 double as indexes into HangarTabButtonList, so that list needs at least six
    /// tabs in this order. Rank strings "C", "B", "A", "S", "SS" and "U" from the data tables map
    /// onto them.
    /// </summary>
    public enum RankTAG
    {
        C = 0,
        B,
        A,
        S,
        SS,
        U
    };

    /// <summary>
    /// The numeric value of each member is also the ButtonSet index that SetButtonImage shows.
    /// EVENT is 99, which matches no index, so passing it hides every button the loop visits.
    /// </summary>
    public enum ButtonType
    {
        GoldBuy = 0,
        MedalBuy,
        Equip,
        USING,
        EVENT = 99
    };
    
    public List<HangarTabButton> HangarTabButtonList = new List<HangarTabButton>();

    /// <summary>
    /// Filled by BuildRankList across every call without duplicates and never cleared; the see-all
    /// mode lists from here instead of from a single tab.
    /// </summary>
    public List<CItemFighter> AllFighterList = new List<CItemFighter>();
    public List<CItemTurret> AllTurretList = new List<CItemTurret>();

    public UILabel AttributeTitle;
    public GameObject FocusTabSprite;

    /// <summary>
    /// Fighters fill slots 0 to 2 and turrets slots 0 to 3, so the list needs four entries for the
    /// turret window.
    /// </summary>
    public List<AttributeObject> AttributeObjectList = new List<AttributeObject>();

    /// <summary>
    /// True while the fighter stats panel is shown and false while the skin panel is shown.
    /// </summary>
    bool IsFighterState = true;

    public GameObject FighterStateInfoObject;
    public GameObject SkinStateInfoObject;
    
    public GameObject ArrowButtonObject;
    public UILabel SkinCountLabel;
    public UILabel LeftArrowLabel;
    public UILabel RightArrowLabel;

    /// <summary>
    /// -1 stands for the plain aircraft; 0 up to m_skindata.Count - 1 picks a skin. Moving right
    /// past the last skin leaves it at m_skindata.Count, which also shows the plain aircraft.
    /// </summary>
    int SkinPositon = 0;
    /// <summary>
    /// Skins of the current fighter that pass the display rules; rebuilt by SetWindowImage each
    /// time a fighter is shown.
    /// </summary>
    List<FighterSkinData> m_skindata = new List<FighterSkinData>();
    public SkinStateInfo mSkinStateInfoObjectClass = new SkinStateInfo();
    
    public HangarUpgradeWindow UpgradeWindow = new HangarUpgradeWindow();

    /// <summary>
    /// True while the see-all list of every rank is shown; PushAllSee sets it, and SetCurrTabState
    /// and Hide clear it.
    /// </summary>
    bool SeeAll = false;
    
    // Use this for initialization
    void Start()
    {
        // Points every NGUI anchor under this window at the main UI's orthographic camera so
        // anchored widgets lay out against that camera.
        if(GameManager.Instance.MainUI)
        {
            UIAnchor[] Anchors = this.gameObject.GetComponentsInChildren<UIAnchor>();
            foreach (UIAnchor anchor in Anchors)
            {
                anchor.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
            }
        }
        
        // Remembers the resting position so CalcShakeByAcceleration can offset from it rather than
        // drifting each frame.
        if(BackgroundTexture)
        {
            BackgroundTextureDefaultPos = BackgroundTexture.localPosition;
        }
    }

    void Update()
    {        
        if (ListViewScrollBar)
        {
            // Forces the bar size back to 0.2 each frame, since other code or list changes may
            // alter it.
            if(ListViewScrollBar.barSize != 0.2f)
            {
                ListViewScrollBar.barSize = 0.2f;
            }

            // With six rows or fewer the bar's colliders are turned off so it cannot be dragged;
            // from seven rows on they are turned back on.
            if(ArrHangarListViewItem.Count <= 6)
            {
                ListViewScrollBar.background.collider.enabled = false;
                ListViewScrollBar.foreground.collider.enabled = false;
            }
            else
            {
                ListViewScrollBar.background.collider.enabled = true;
                ListViewScrollBar.foreground.collider.enabled = true;
            }
        }
        
        // Both run every frame, so the preview camera follows layout changes and the background
        // tracks the device tilt continuously.
        CalcHangarPerspectivecameraRect();
        CalcShakeByAcceleration();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);

        // Shows the buy buttons and closes any upgrade panel left open, so the window always opens
        // in its buying state.
        ButtonSetObject.SetActive(true);
        
        UpgradeWindow.Hide();
    }

    /// <summary>
    /// Entry point for showing an item: itemindex must be a key in m_mapItemBase and in the fighter
    /// or turret table for CurrHangarWindowType, since GetItemRank indexes that table directly. The
    /// camera rect is computed first so the 3D stage matches the layout before the model changes.
    /// </summary>
    public void Reset(int itemindex)
    {
        CalcHangarPerspectivecameraRect();
        
        CurrItem = DataTable.Instance.m_mapItemBase[itemindex];
        CurrRankTap = GetItemRank(itemindex);
        
        // Hide stops coroutines without touching this flag, so an interrupted SetItemList would
        // leave it set; clearing it here keeps later tab clicks from being ignored.
        bSetRankListProcess = false;
        BuildRankList();
                
        // A nonzero index makes FocusTabEnumerator find the tab that contains this item rather
        // than match CurrRankTap.
        FocusTab(itemindex);

        SetWindowImage(itemindex);        
    }
    
    void FocusTab(int index =0)
    {
        StartCoroutine(FocusTabEnumerator(index));
    }
    
    /// <summary>
    /// Moves the shared focus sprite under the chosen tab and resets every other tab's background,
    /// one tab per frame. In see-all mode it goes under AllSeeButton instead. An index of 0 means
    /// "match by CurrRankTap", so item index 0 cannot be used as an item key here. If more than one
    /// tab matches, the last one keeps the sprite.
    /// </summary>
    IEnumerator FocusTabEnumerator(int index = 0)
    {
        if (SeeAll)
        {
            FocusTabSprite.gameObject.transform.parent = AllSeeButton.transform;
            FocusTabSprite.gameObject.transform.localPosition = Vector3.zero;
            FocusTabSprite.gameObject.transform.localScale = Vector3.one;

            for (int i = 0; i < HangarTabButtonList.Count; i++)
            {
                HangarTabButtonList[i].SetInitButtonBG();
            }
            yield break;
        }

        if (index == 0)
        {
            int i = 0;
            foreach (HangarTabButton element in HangarTabButtonList)
            {
                if (element.GetCurrRankTap() == CurrRankTap)
                {
                    FocusTabSprite.gameObject.transform.parent = element.ButtonFocusObject.transform;
                    FocusTabSprite.gameObject.transform.localPosition = Vector3.zero;
                    FocusTabSprite.gameObject.transform.localScale = Vector3.one;
                }
                else
                {
                    element.SetInitButtonBG();
                }
                yield return null;
                i++;
            }
        }
        else
        {
            int i = 0;
            foreach (HangarTabButton element in HangarTabButtonList)
            {
                if (element.IsContainKey(index))
                {
                    FocusTabSprite.gameObject.transform.parent = element.ButtonFocusObject.transform;
                    FocusTabSprite.gameObject.transform.localPosition = Vector3.zero;
                    FocusTabSprite.gameObject.transform.localScale = Vector3.one;
                }
                else
                {
                    element.SetInitButtonBG();
                }
                yield return null;
                i++;
            }
        }
        
    }

    public void SetTapEach()
    {
        StartCoroutine(SetTapEachEnumerator());
    }

    /// <summary>
    /// Lets every tab update itself, one per frame, and opens the tab that follows any tab
    /// reporting IsMax. For six tabs, the check for the last one is 5 + 1 &lt;= 5, which is false,
    /// so there is no index past the end.
    /// </summary>
    IEnumerator SetTapEachEnumerator()
    {
        int ListCnt = 0;
        int i = 0;
        foreach (HangarTabButton element in HangarTabButtonList)
        {
            element.SetTab();

            // The next tab is opened here before its own SetTab runs on the following iteration,
            // so SetTab must not undo SetOpen.
            if(element.IsMax && ListCnt + 1 <= HangarTabButtonList.Count - 1)
            {
                HangarTabButtonList[ListCnt + 1].SetOpen();
            }

            ListCnt++;

            yield return null;
            i++;
        }
    }
    /// <summary>
    /// Sorts every row of the fighter or turret table into the tab for its rank string through
    /// AddFighterList or AddTurretList, which apply the display filters. The tab lists are only
    /// ever added to, so calling this again only picks up items that became visible, such as newly
    /// owned ones.
    /// </summary>
    void BuildRankList()
    {
        bBuildRankList = true;
        if (CurrHangarWindowType == HangarWindowType.Fighter)
        {
            foreach (CItemFighter FighterItem in DataTable.Instance.m_mapItemFighter.Values)
            {
                // A rank string other than the six known ones puts the item in no tab, but it is
                // still added to AllFighterList and can appear in see-all mode.
                switch (FighterItem.Rank)
                {
                    case "C":
                        AddFighterList((int)RankTAG.C, FighterItem);
                        break;
                    case "B":
                        AddFighterList((int)RankTAG.B, FighterItem);
                        break;
                    case "A":
                        AddFighterList((int)RankTAG.A, FighterItem);
                        break;
                    case "S":
                        AddFighterList((int)RankTAG.S, FighterItem);
                        break;
                    case "SS":
                        AddFighterList((int)RankTAG.SS, FighterItem);
                        break;
                    case "U":
                        AddFighterList((int)RankTAG.U, FighterItem);
                        break;
                }
                // Contains keeps AllFighterList free of duplicates across repeated builds, at the
                // cost of a linear search per item.
                if (!AllFighterList.Contains(FighterItem))
                {
                    AllFighterList.Add(FighterItem);
                }
            }

        }
        else if (CurrHangarWindowType == HangarWindowType.Turret)
        {
            foreach (CItemTurret TurretItem in DataTable.Instance.m_mapTurretData.Values)
            {
                switch (TurretItem.Rank)
                {
                    case "C":
                        AddTurretList((int)RankTAG.C, TurretItem);
                        break;
                    case "B":
                        AddTurretList((int)RankTAG.B, TurretItem);
                        break;
                    case "A":
                        AddTurretList((int)RankTAG.A, TurretItem);
                        break;
                    case "S":
                        AddTurretList((int)RankTAG.S, TurretItem);
                        break;
                    case "SS":
                        AddTurretList((int)RankTAG.SS, TurretItem);
                        break;
                    case "U":
                        AddTurretList((int)RankTAG.U, TurretItem);
                        break;
                }
                if (!AllTurretList.Contains(TurretItem))
                {
                    AllTurretList.Add(TurretItem);
                }
            }
        }
        // Tab states are refreshed after every item is placed, so IsMax and opening reflect the
        // final lists.
        SetTapEach();
    }

    /// <summary>
    /// Called with a rank index and an item to show; ignored while SetItemList is running. It
    /// closes the upgrade panel, leaves see-all mode and redraws. Passing index 0 makes
    /// SetWindowImage keep CurrItem.
    /// </summary>
    public void SetCurrTabState(int state, int index)
    {
        if (bSetRankListProcess)
        {
            return;
        }       
        HideUpgradePanel();
        CurrRankTap = state;
        SeeAll = false;

        // Called with no index so the tab is matched by the new CurrRankTap.
        FocusTab();
        SetWindowImage(index);        
    }
    
   
    /// <summary>
    /// Adds a fighter to a rank tab's list and dictionary when allowed: DisplayType "0" always, "1"
    /// only when the player owns it at this moment, any other value never, and TargetPlatform "ios"
    /// never. Ownership is checked only when this runs, so a "1" item bought later appears after
    /// the next BuildRankList.
    /// </summary>
    void AddFighterList(int nRankTAG, CItemFighter FighterItem)
    {
        if (!HangarTabButtonList[nRankTAG].FighterList.Contains(FighterItem))
        {
            bool AvailableAdd = false;
            if (FighterItem.DisplayType == "0")
            {
                AvailableAdd = true;
            }
            else if (FighterItem.DisplayType == "1")
            {
                if (PlayerInfomation.Instance.Inven.ContainsKey(FighterItem.Index))
                {
                    AvailableAdd = true;
                }
            }
            else
            {
                AvailableAdd = false;
            }

            if(FighterItem.TargetPlatform == "ios")
            {
                AvailableAdd = false;
            }

            if (AvailableAdd)
            {


                HangarTabButtonList[nRankTAG].FighterList.Add(FighterItem);

                // The dictionary is guarded on its own, so a fighter already keyed by index is not
                // added twice even if the list check passed.
                if(!HangarTabButtonList[nRankTAG].FighterDic.ContainsKey(FighterItem.Index))
                {
                    HangarTabButtonList[nRankTAG].FighterDic.Add(FighterItem.Index,FighterItem);
                }
            }
        }
    }

    /// <summary>
    /// Turret counterpart of AddFighterList with the same display, ownership and platform rules,
    /// filling TurretList and TurretDic of the rank tab.
    /// </summary>
    void AddTurretList(int nRankTAG, CItemTurret TurretItem)
    {
        if (!HangarTabButtonList[nRankTAG].TurretList.Contains(TurretItem))
        {
            bool AvailableAdd = false;
            if (TurretItem.DisplayType == "0")
            {
                AvailableAdd = true;
            }
            else if (TurretItem.DisplayType == "1")
            {
                if (PlayerInfomation.Instance.Inven.ContainsKey(TurretItem.Index))
                {
                    AvailableAdd = true;
                }
            }
            else
            {
                AvailableAdd = false;
            }

            if (TurretItem.TargetPlatform == "ios")
            {
                AvailableAdd = false;
            }

            if (AvailableAdd)
            {
                HangarTabButtonList[nRankTAG].TurretList.Add(TurretItem);
                if (!HangarTabButtonList[nRankTAG].TurretDic.ContainsKey(TurretItem.Index))
                {
                    HangarTabButtonList[nRankTAG].TurretDic.Add(TurretItem.Index, TurretItem);
                }
            }
        }
    }

    /// <summary>
    /// Redraws the whole window for one item: name, two level labels, 3D model, skin state, stat
    /// sliders, buttons and list. An index of 0 falls back to CurrItem, so CurrItem must already be
    /// set. An index missing from m_mapItemBase returns before anything changes, leaving CurrItem
    /// as it was.
    /// </summary>
    public void SetWindowImage(int itemindex = 0)
    {
        itemindex = (itemindex == 0) ? CurrItem.Index : itemindex;
        this.gameObject.SetActive(true);

        CItemBase itembase_ = new CItemBase();
        
        if(DataTable.Instance.m_mapItemBase.ContainsKey(itemindex))
        {
            itembase_ = DataTable.Instance.m_mapItemBase[itemindex];
            CurrItem = itembase_;
        }   
        else
        {
            return;
        }

        // The name comes from the string table through the item's NameID.
        if (itemname)
        {
            string itemstring = StringDictionary.GetString(itembase_.NameID);
            itemname.text = itemstring;
        }

        string FirstElementStr = null;
        string SecondElementStr = null;

        CItemFighter FighterItem = new CItemFighter();
        CItemTurret TurretItem = new CItemTurret();

        Invenitem InvenItem = new Invenitem();

        if (CurrHangarWindowType == HangarWindowType.Fighter)
        {
            // Labels and the 3D model only change when the current rank tab holds this item;
            // otherwise the previous model and level labels stay, while sliders, buttons and list
            // still update below.
            if (HangarTabButtonList[CurrRankTap].IsContainKey(itembase_.Index))
            {
                FighterItem = DataTable.Instance.m_mapItemFighter[itembase_.Index];

                if (PlayerInfomation.Instance.Inven.ContainsKey(itembase_.Index))
                {
                    InvenItem = PlayerInfomation.Instance.Inven[itembase_.Index];

                    // For a fighter the first label shows the movement level and the second the HP
                    // level, read from the owned inventory entry.
                    int moblevel = InvenItem.MOVLevel;
                    FirstElementStr = moblevel.ToString();

                    // Reaching exactly the table's maximum replaces the number with the text of
                    // string ID 1055; the check is equality, so a level above the maximum still
                    // shows as a number.
                    if (moblevel == FighterItem.MMaxLV)
                    {
                        FirstElementStr = StringDictionary.GetString(1055);
                    }

                    int hplevel = InvenItem.HPLevel;
                    SecondElementStr = hplevel.ToString();

                    if (hplevel == FighterItem.HpMaxLV)
                    {
                        SecondElementStr = StringDictionary.GetString(1055); 
                    }
                }
                else
                {
                    // An item the player does not own shows level 1 for both stats.
                    FirstElementStr = "1";
                    SecondElementStr = "1";
                }

                // Skin 0 is the plain aircraft, the same call the arrow handlers use to leave skin
                // mode.
                GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.ChangeAircraft(itembase_.Index, 0);
                
                // The skin cursor returns to the plain aircraft and the skin list is rebuilt for
                // this fighter.
                SkinPositon = -1;
                m_skindata.Clear();
                bool isEquipSkin = false;

                if(FighterItem.SkinData.Count > 0)
                {
                    for (int i = 0; i < FighterItem.SkinData.Count;i++ )
                    {
                        bool AvailableAdd = false;
                        // Skins use the same display rules as items, "0" always and "1" only when
                        // owned, but without the platform check; any other DisplayType leaves
                        // AvailableAdd false.
                        if (FighterItem.SkinData[i].DisplayType == "0")
                        {
                            AvailableAdd = true;
                        }
                        else if (FighterItem.SkinData[i].DisplayType == "1")
                        {
                            if (PlayerInfomation.Instance.Inven.ContainsKey(FighterItem.SkinData[i].Index))
                            {
                                AvailableAdd = true;
                            }
                        }

                        if (AvailableAdd)
                        {
                            m_skindata.Add(FighterItem.SkinData[i]);
                            // The equipped skin counts only when this fighter is the equipped
                            // aircraft and that skin is one of the visible skins.
                            if (FighterItem.Index == PlayerInfomation.Instance.EquipAircraft && PlayerInfomation.Instance.EquipSkin == FighterItem.SkinData[i].Index)
                            {
                                isEquipSkin = true;                                
                            }
                        }
                    }
                }

                if (m_skindata.Count > 0)
                {
                    if (ArrowButtonObject)
                    {
                        ArrowButtonObject.SetActive(true);
                    }

                    // With the equipped skin present the skin panel opens on it; if
                    // SetSkinStateInfo cannot place it, the fighter stats panel is shown instead.
                    if (isEquipSkin)
                    {
                        if (!SetSkinStateInfo(FighterItem))
                        {
                            SetFighterStateInfo();
                        }
                    }
                    else
                    {
                        SetFighterStateInfo();
                    }
                }
                else
                {
                    // Without visible skins the arrow buttons are hidden, so the arrow handlers
                    // cannot be reached for this fighter.
                    if(ArrowButtonObject)
                    {
                        ArrowButtonObject.SetActive(false);
                    }

                    SetFighterStateInfo();
                }


                if (FirstElementlabel)
                {
                    // The bracketed hex code and [-] are NGUI inline color tags that color only
                    // the "Lv:" prefix.
                    FirstElementlabel.text = "[FFFACD]Lv:[-]" + FirstElementStr;
                }

                if (SecondElementlabel)
                {
                    SecondElementlabel.text = "[FFFACD]Lv:[-]" + SecondElementStr;
                }
            }
        }
        else if (CurrHangarWindowType == HangarWindowType.Turret)
        {
            if (HangarTabButtonList[CurrRankTap].IsContainKey(itembase_.Index))
            {
                TurretItem = DataTable.Instance.m_mapTurretData[itembase_.Index];

                if (PlayerInfomation.Instance.Inven.ContainsKey(itembase_.Index))
                {
                    InvenItem = PlayerInfomation.Instance.Inven[itembase_.Index];

                    // For a turret the first label shows the fire-rate level and the second the
                    // bullet damage level.
                    int cadenceLv_ = InvenItem.CDGLevel;
                    FirstElementStr = cadenceLv_.ToString();

                    if (cadenceLv_ == TurretItem.CDGMaxLv)
                    {
                        FirstElementStr = StringDictionary.GetString(1055);
                    }

                    int bulletLv_ = InvenItem.TDDMGLevel;
                    SecondElementStr = bulletLv_.ToString();

                    if (bulletLv_ == TurretItem.TDMaxLv)
                    {
                        SecondElementStr = StringDictionary.GetString(1055);
                    }

                    // The bullet manager gets the owned bullet damage level, or 1 when the turret
                    // is not owned, so its level follows the turret on display.
                    if (GameManager.Instance.BulletManager != null)
                    {
                        GameManager.Instance.BulletManager.SetPlayerBulletLevel(bulletLv_);
                    }
                }
                else
                {
                    FirstElementStr = "1";
                    SecondElementStr = "1";

                    if (GameManager.Instance.BulletManager != null)
                    {
                        GameManager.Instance.BulletManager.SetPlayerBulletLevel(1);
                    }
                }

                GameManager.Instance.MainUI.Main3DUI.TurretDisplayStage.ChangeTurret(itembase_.Index);

                // Every UIButtonMessage on Backboard is pointed at the turret now on display, so
                // presses on the preview area reach the new model instead of the one it replaced.
                if(null != Backboard && null != GameManager.Instance.MainUI.Main3DUI.TurretDisplayStage.DisplayTurret)
                {
                    UIButtonMessage[] UIButtonmessageArr = Backboard.GetComponents<UIButtonMessage>();
                    foreach(UIButtonMessage MessageItem in UIButtonmessageArr)
                    {
                        MessageItem.target = GameManager.Instance.MainUI.Main3DUI.TurretDisplayStage.DisplayTurret.gameObject;
                    }
                }
            }

            // Unlike the fighter branch, these labels are written even when the tab lacks the
            // item; both strings are then still null and only the prefix from string ID 13158
            // appears.
            if (FirstElementlabel)
            {
                FirstElementlabel.text = "[FFFACD]" + StringDictionary.GetString(13158) + ":[-]" + FirstElementStr;
            }

            if (SecondElementlabel)
            {
                SecondElementlabel.text = "[FFFACD]" + StringDictionary.GetString(13158) + ":[-]" + SecondElementStr;
            }
        }
             
	    // SetButton reads CurrItem rather than itemindex, and the two match here because CurrItem
	    // was updated above.
	    SetAttribute(itemindex);        
        
        SetButton();
        
		// In see-all mode PushAllSee has already built the list, so rows are only refreshed.
		if(SeeAll)
        {
            RefreshList(false);
        }
        else
        {
            // A new rank tab rebuilds the list; the same tab only refreshes it. For example, with
            // PrevRankTap 99 and CurrRankTap 2 the list is rebuilt and PrevRankTap becomes 2, and
            // the next item picked from tab 2 only refreshes the rows.
            if (PrevRankTap != CurrRankTap)
            {
                PrevRankTap = CurrRankTap;
                RefreshList(true);
            }
            else
            {
                RefreshList(false);
            }
        }
	}

    /// <summary>
    /// Fills the stat sliders for the fighter or turret at index; an index missing from the
    /// matching table changes nothing. Slider values are table graph values divided by 1000, plus
    /// per-level bonuses for owned items.
    /// </summary>
    void SetAttribute(int index)
    {
        if(CurrHangarWindowType == HangarWindowType.Fighter)
        {
            if (DataTable.Instance.m_mapItemFighter.ContainsKey(index))
            {
                CItemFighter FighterItem = new CItemFighter();
                Invenitem InvenItem = new Invenitem();

                FighterItem = DataTable.Instance.m_mapItemFighter[index];

                string AttributeTitleString = StringDictionary.GetString("능력치");
                // Fighter Category 1 to 5 selects one of five title keys; any other value falls
                // back to the general key. The chosen key is translated through StringDictionary
                // below.
                switch (FighterItem.Category)
                {
                    case 1:
                        AttributeTitleString = "초스피드타입";
                        break;
                    case 2:
                        AttributeTitleString = "스피드타입";
                        break;
                    case 3:
                        AttributeTitleString = "밸런스타입";
                        break;
                    case 4:
                        AttributeTitleString = "내구도타입";
                        break;
                    case 5:
                        AttributeTitleString = "초내구도타입";
                        break;
                    default:
                        AttributeTitleString = "능력치";
                        break;
                }
                
                if(AttributeTitle)
                {
                    AttributeTitle.text = StringDictionary.GetString(AttributeTitleString);
                }

                float MOVGraphLvup = 0.0f;
                float HPGraphLvup = 0.0f;
                float MissileLvup = 0.0f;

                // Owned fighters add level times the per-level bonus. For example, MVGraph 400
                // with MOVLevel 3 and MVGraphLvupAdd 50 gives (400 + 150) / 1000 = 0.55.
                if (PlayerInfomation.Instance.Inven.ContainsKey(index))
                {
                    InvenItem = PlayerInfomation.Instance.Inven[index];
                    MOVGraphLvup = (InvenItem.MOVLevel) * FighterItem.MVGraphLvupAdd;
                    HPGraphLvup = (InvenItem.HPLevel) * FighterItem.HPGraphLvupAdd;                
                }
                
                AttributeObjectList[0].SetAttribute("기동력", (FighterItem.MVGraph + MOVGraphLvup) / 1000f);
                AttributeObjectList[1].SetAttribute("내구력", (FighterItem.HPGraph + HPGraphLvup) / 1000f);

                // Each missile slot fills a fifth of the bar, so 3 slots give 0.6 and 5 slots fill
                // it.
                MissileLvup = (int)FighterItem.MissileSlot;
                AttributeObjectList[2].SetAttribute("미사일슬롯", 0.2f * MissileLvup);
            }
        }
        else if (CurrHangarWindowType == HangarWindowType.Turret)
        {            
            if (DataTable.Instance.m_mapTurretData.ContainsKey(index))
            {
                // Turrets always use the general title key.
                CItemTurret TurretItem = new CItemTurret();                
                Invenitem InvenItem = new Invenitem();

                TurretItem = DataTable.Instance.m_mapTurretData[index];

                string AttributeTitleString = "능력치";
                if (AttributeTitle)
                {
                    AttributeTitle.text = StringDictionary.GetString(AttributeTitleString);
                }

                float DPSGraphLvup = 0.0f;
                float DOTGraphLvup = 0.0f;
                float HGGraphLvup = 0.0f;

                // Bullet damage level drives both the DPS and the damage-over-time bonus, and the
                // fire-rate level drives the overheat bonus.
                if (PlayerInfomation.Instance.Inven.ContainsKey(index))
                {
                    InvenItem = PlayerInfomation.Instance.Inven[index];
                    DPSGraphLvup = (InvenItem.TDDMGLevel) * TurretItem.DPSGraphLvupAdd;
                    HGGraphLvup = (InvenItem.CDGLevel) * TurretItem.HGGraphLvupAdd;

                    DOTGraphLvup = (InvenItem.TDDMGLevel) * TurretItem.DOTGraphLvupAdd;
                }

                // The fire-rate slider uses only the table value, with no level bonus.
                AttributeObjectList[0].SetAttribute("연사속도", TurretItem.BulletSpeedGraph / 1000f);
                AttributeObjectList[1].SetAttribute("초당데미지", (TurretItem.DPSGraph + DPSGraphLvup) / 1000f);

                float DOTGraph_ = 0.0f;
                // A turret whose base DOT value is zero or less shows an empty DOT bar, even if it
                // is owned and levelled.
                if (TurretItem.DOTGraph > 0)
                {
                    DOTGraph_ = TurretItem.DOTGraph + DOTGraphLvup;
                }
                AttributeObjectList[2].SetAttribute("도트데미지", DOTGraph_ / 1000f);
                AttributeObjectList[3].SetAttribute("과열게이지", (TurretItem.HGGraph + HGGraphLvup) / 1000f);
            }
        }
    }

    /// <summary>
    /// Stops every coroutine of this window, so a list build or tab focus in progress stops part
    /// way; bSetRankListProcess keeps its value until the next Reset clears it.
    /// </summary>
    public void Hide()
    {
        StopAllCoroutines();  
        SeeAll = false;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Chooses which purchase or equip button to show for CurrItem and whether the lock message
    /// appears. Owned items get the upgrade button unless both stats are maxed, then the equipped
    /// or use button. Items not owned get a buy button by BuyType, greyed and locked when the
    /// previous rank tab is not maxed or the player's level is below LevelLimit.
    /// </summary>
    void SetButton()
    {
        Invenitem invenItem = new Invenitem();

        // Player's equiped Vehicle and Turret numbers
        int equipedVehicleNumber_ = PlayerInfomation.Instance.EquipAircraft;
        int equipedTurretNumber_ = PlayerInfomation.Instance.EquipTurret;

        // if contains player's inventory, it means player has item
        if (PlayerInfomation.Instance.Inven.ContainsKey(CurrItem.Index))
        {
            invenItem = PlayerInfomation.Instance.Inven[CurrItem.Index];

            // Both table checks run in turn, so an index found in both tables is hidden when
            // either item has both its stats maxed.
            if (UpgradeButton)
            {
                //show upgrade button in case that player has the item yet
                bool isShow_ = true;

                // if this item is fighter aircraft
                if (DataTable.Instance.m_mapItemFighter.ContainsKey(CurrItem.Index))
                {
                    CItemFighter FighterItem = new CItemFighter();
                    FighterItem = DataTable.Instance.m_mapItemFighter[CurrItem.Index];
                    // if what player has reaches max level, hide the button
                    if (invenItem.MOVLevel >= FighterItem.MMaxLV
                        && invenItem.HPLevel >= FighterItem.HpMaxLV)
                    {
                        isShow_ = false;
                    }
                }

                // if this item is turret
                if (DataTable.Instance.m_mapTurretData.ContainsKey(CurrItem.Index))
                {
                    CItemTurret TurretItem = new CItemTurret();
                    TurretItem = DataTable.Instance.m_mapTurretData[CurrItem.Index];
                    // if what player has reaches max level, hide the button
                    if (invenItem.TDDMGLevel >= TurretItem.TDMaxLv
                        && invenItem.CDGLevel >= TurretItem.CDGMaxLv)
                    {
                        isShow_ = false;
                    }
                }
                // Shown whenever isShow_ stays true, which includes items found in neither table.
                UpgradeButton.gameObject.SetActive(isShow_);
            }

            // check if this item is what player equiped or now being used
            if (equipedVehicleNumber_ == CurrItem.Index || equipedTurretNumber_ == CurrItem.Index)
            {
                // Comparing against both equipped aircraft and equipped turret means an item
                // matching either is treated as equipped.
                SetButtonImage(CurrItem, (int)ButtonType.Equip, 0);
            }
            else
            {
                SetButtonImage(CurrItem, (int)ButtonType.USING, 0);
            }
            // Owned items are never shown as locked.
            SetLockMark(false);
        }
        else
        {
            if (UpgradeButton)
            {				
				 UpgradeButton.gameObject.SetActive(false);
            }

            // Items whose RankType is not 1 skip the previous-tab check and count as unlocked by
            // rank.
            bool bPrevItemIsMax = true;
            if (CurrItem.RankType == 1)
            {
                // The rank below this item's rank must be a maxed tab. A C-rank item gives index
                // -1 and falls into the else branch, where bPrevItemIsMax is already true.
                if(GetItemRank(CurrItem.Index) - 1 >= 0)
                {
                    if (HangarTabButtonList[GetItemRank(CurrItem.Index) - 1].IsMax)
                    {
                        bPrevItemIsMax = true;
                    }
                    else
                    {
                        bPrevItemIsMax = false;
                    }
                }
                else
                {
                    if(CurrItem.Rank == "C")
                    {
                        bPrevItemIsMax = true;
                    }
                }                
            }
            
            // Any BuyType other than "M", "G", "GM" and "E" changes neither the buttons nor the
            // lock mark, so they keep the state of the previous item.
            switch (CurrItem.BuyType)
            {
                case "M":
                    if (bPrevItemIsMax)
                    {
                        // Level lock: the button keeps its price but is greyed and disabled, and
                        // the lock text fills the required level into string 13190.
                        if (CurrItem.LevelLimit > PlayerInfomation.Instance.Level)
                        {
                            string UnlockDescString = string.Format(StringDictionary.GetString(13190), GameManager.Instance.GetDenominationString(CurrItem.LevelLimit));
                            SetLockMark(true, UnlockDescString);
                            SetButtonImage(CurrItem, (int)ButtonType.MedalBuy, CurrItem.MPrice, false);
                        }
                        else
                        {
                            SetLockMark(false);
                            SetButtonImage(CurrItem, (int)ButtonType.MedalBuy, CurrItem.MPrice);
                        }
                    }
                    else
                    {
                        if (CurrItem.LevelLimit > PlayerInfomation.Instance.Level)
                        {
                            string UnlockDescString = string.Format(StringDictionary.GetString(13192), GameManager.Instance.GetDenominationString(CurrItem.LevelLimit));
                            SetLockMark(true, UnlockDescString);
                            SetButtonImage(CurrItem, (int)ButtonType.MedalBuy, CurrItem.MPrice, false);
                        }
                        else
                        {
                            string UnlockDescString = StringDictionary.GetString(13191);
                            SetLockMark(true, UnlockDescString);
                            SetButtonImage(CurrItem, (int)ButtonType.MedalBuy, CurrItem.MPrice, false);
                        }
                    }
                    break;
                case "G":
                    if (bPrevItemIsMax)
                    {
                        if (CurrItem.LevelLimit > PlayerInfomation.Instance.Level)
                        {
                            string UnlockDescString = string.Format(StringDictionary.GetString(13187), GameManager.Instance.GetDenominationString(CurrItem.LevelLimit));
                            SetLockMark(true, UnlockDescString);
                            SetButtonImage(CurrItem, (int)ButtonType.GoldBuy, CurrItem.GPrice, false);
                        }
                        else
                        {
                            SetLockMark(false);
                            SetButtonImage(CurrItem, (int)ButtonType.GoldBuy, CurrItem.GPrice);
                        }
                    }
                    else
                    {
                        if (CurrItem.LevelLimit > PlayerInfomation.Instance.Level)
                        {
                            string UnlockDescString = string.Format(StringDictionary.GetString(13189), GameManager.Instance.GetDenominationString(CurrItem.LevelLimit));
                            SetLockMark(true, UnlockDescString);
                            SetButtonImage(CurrItem, (int)ButtonType.GoldBuy, CurrItem.GPrice, false);
                        }
                        else
                        {
                            string UnlockDescString = StringDictionary.GetString(13188);
                            SetLockMark(true, UnlockDescString);
                            SetButtonImage(CurrItem, (int)ButtonType.GoldBuy, CurrItem.GPrice, false);
                        }
                    }
                    break;

                // For "GM" the lock sprite is hidden in every locked case. While only the level is
                // short a medal button is shown enabled; once the level is met the gold button is
                // shown.
                case "GM":
                    if (bPrevItemIsMax)
                    {
                        if (CurrItem.LevelLimit > PlayerInfomation.Instance.Level)
                        {
                            string UnlockDescString = string.Format(StringDictionary.GetString(13179), GameManager.Instance.GetDenominationString(CurrItem.LevelLimit));
                            SetLockMark(true, UnlockDescString, false);
                            SetButtonImage(CurrItem, (int)ButtonType.MedalBuy, CurrItem.MPrice, true);
                        }
                        else
                        {
                            SetLockMark(false);
                            SetButtonImage(CurrItem, (int)ButtonType.GoldBuy, CurrItem.GPrice, true);
                        }
                    }
                    else
                    {
                        if (CurrItem.LevelLimit > PlayerInfomation.Instance.Level)
                        {
                            string UnlockDescString = string.Format(StringDictionary.GetString(13186), GameManager.Instance.GetDenominationString(CurrItem.LevelLimit));
                            SetLockMark(true, UnlockDescString,false);
                            SetButtonImage(CurrItem, (int)ButtonType.GoldBuy, CurrItem.GPrice, false);
                        }
                        else
                        {
                            string UnlockDescString = StringDictionary.GetString(13185);
                            SetLockMark(true, UnlockDescString,false);
                            SetButtonImage(CurrItem, (int)ButtonType.GoldBuy, CurrItem.GPrice, false);
                        }
                    }
                    break;
                    
                // Event items show their description as the lock text and use button type EVENT,
                // which matches no button index, so every regular button is hidden as well as the
                // event button.
                case "E":
                    SetLockMark(true, StringDictionary.GetString(CurrItem.Description));
                    ButtonSet[EventButtonIndex].ButtonTypeObject.SetActive(false);
                    SetButtonImage(CurrItem, (int)ButtonType.EVENT, 0, false);
                    break;

            }
        }
    }
    
    /// <summary>
    /// Shows only the ButtonSet entry for buttontype, sets its price and mark, and enables or greys
    /// it. The price shown is the sale price when CheckSaleCost returns a string that parses as an
    /// integer, and the cost argument otherwise.
    /// </summary>
    void SetButtonImage (CItemBase pitembase, int buttontype, int cost, bool enable = true)
    {
        int tmpCost = 0;
        CurrButtonType = buttontype;

        if (!System.Int32.TryParse(GameManager.Instance.CheckSaleCost(pitembase.Index), out tmpCost))
        {
            tmpCost = cost;
        }


        // The loop stops before the final ButtonSet entry, so that entry is never touched here;
        // the EventButtonIndex entry is switched on and off explicitly below.
        for (int i = 0; i < ButtonSet.Count-1; i++)
        {
            if (i == buttontype)
            {
                // MarkState values rise from Event to None and each check only lowers the state,
                // so a lower value wins. An item on sale and marked new starts at None (3), drops
                // to Sale (1) and stays there, because Sale is not greater than New (2).
                ButtonObject.MarkState state = ButtonObject.MarkState.None;

                if (DataTable.Instance.m_SaleData.ContainsKey(pitembase.Index))
                {
                    if(state > ButtonObject.MarkState.Sale)
                    {
                        state = ButtonObject.MarkState.Sale;
                    }
                }

                if (pitembase.ProductType == 1)
                {
                    if (state > ButtonObject.MarkState.New)
                    {
                        state = ButtonObject.MarkState.New;
                    }
                }

                bool bOwnItem = false;
                bOwnItem = PlayerInfomation.Instance.Inven.ContainsKey(CurrItem.Index);

                // A sale on an item the player does not own moves the price to the event button,
                // which shows both the table price and the sale price and takes over the enabled
                // or greyed look.
                if (state == ButtonObject.MarkState.Sale)
                {
                    if (!bOwnItem)
                    {
                        int price = 0;
                        bool medal = false;
                        
                        switch (buttontype)
                        {
                            case (int)ButtonType.GoldBuy:
                                price = pitembase.GPrice;
                                break;
                            case (int)ButtonType.MedalBuy:
                                price = pitembase.MPrice;
                                medal = true;
                                break;
                        }


                        ButtonSet[EventButtonIndex].ButtonTypeObject.SetActive(true);
                        ButtonSet[i].ButtonTypeObject.SetActive(false);
                        ButtonSet[EventButtonIndex].SetSaleCost(price, tmpCost, medal);

                        if (enable)
                        {
                            ButtonSet[EventButtonIndex].Button.collider.enabled = true;
                            ButtonSet[EventButtonIndex].ButtonSprite.color = UnityEngine.Color.white;
                        }
                        else
                        {
                            ButtonSet[EventButtonIndex].Button.collider.enabled = false;
                            ButtonSet[EventButtonIndex].ButtonSprite.color = UnityEngine.Color.gray;
                        }

                    }
                    else
                    {
                        ButtonSet[EventButtonIndex].ButtonTypeObject.SetActive(false);
                        ButtonSet[i].ButtonTypeObject.SetActive(true);
                        // The gold label format is used only for entry 0, the gold buy button; the
                        // other entries show a plain grouped number.
                        ButtonSet[i].SetCostLabel(tmpCost, state, (0 == i));

                        if (enable)
                        {
                            ButtonSet[i].Button.collider.enabled = true;
                            ButtonSet[i].ButtonSprite.color = UnityEngine.Color.white;
                        }
                        else
                        {
                            ButtonSet[i].Button.collider.enabled = false;
                            ButtonSet[i].ButtonSprite.color = UnityEngine.Color.gray;
                        }
                    }
                }
                else
                {
                    ButtonSet[EventButtonIndex].ButtonTypeObject.SetActive(false);
                    ButtonSet[i].ButtonTypeObject.SetActive(true);
                    ButtonSet[i].SetCostLabel(tmpCost, state, (0 == i));

                    if (enable)
                    {
                        ButtonSet[i].Button.collider.enabled = true;
                        ButtonSet[i].ButtonSprite.color = UnityEngine.Color.white;
                    }
                    else
                    {
                        ButtonSet[i].Button.collider.enabled = false;
                        ButtonSet[i].ButtonSprite.color = UnityEngine.Color.gray;
                    }
                }
                
            }
            else
            {
                // Buttons other than the requested one are hidden, so switching items never leaves
                // two buttons visible.
                ButtonSet[i].ButtonTypeObject.SetActive(false);
            }

        }
    }

    // Weapon & Plane ranking
    int GetItemRank(int ItemIndex)
    {
        switch (CurrHangarWindowType)
        {
            case HangarWindowType.Fighter:
                CItemFighter FighterItem = new CItemFighter();
                FighterItem = DataTable.Instance.m_mapItemFighter[ItemIndex];
                switch (FighterItem.Rank)
                {
                    case "C":
                        return (int)RankTAG.C;
                    case "B":
                        return (int)RankTAG.B;
                    case "A":
                        return (int)RankTAG.A;
                    case "S":
                        return (int)RankTAG.S;
                    case "SS":
                        return (int)RankTAG.SS;
                    case "U":
                        return (int)RankTAG.U;
                }


                break;
            case HangarWindowType.Turret:
                CItemTurret TurretItem = new CItemTurret();
                TurretItem = DataTable.Instance.m_mapTurretData[ItemIndex];
                switch (TurretItem.Rank)
                {
                    case "C":
                        return (int)RankTAG.C;
                    case "B":
                        return (int)RankTAG.B;
                    case "A":
                        return (int)RankTAG.A;
                    case "S":
                        return (int)RankTAG.S;
                    case "SS":
                        return (int)RankTAG.SS;
                    case "U":
                        return (int)RankTAG.U;
                }
                break;
        }
        return (int)RankTAG.C;

    }

    /// <summary>
    /// Coroutine that rebuilds the scroll list for the current tab, or for every rank in see-all
    /// mode, adding one row per frame. It keeps bSetRankListProcess set while it runs and clears it
    /// only on reaching the end, after resetting the clip height.
    /// </summary>
    IEnumerator SetItemList()
    {
        bSetRankListProcess = true;

        int listItemcnt = 0;
        bool oldState = panel.widgetsAreStatic;
        // Non-static widgets let the NGUI panel pick up the rows that are moved into the grid.
        panel.widgetsAreStatic = false;
        Vector3 unitScale = new Vector3();
        unitScale.x = unitScale.y = unitScale.z = 1.0f;
        int ListTotalSize = 0;       

        ClearHangarList();

        // Yields frames until the row list is empty before building again.
        while (ArrHangarListViewItem.Count > 0)
        {
            yield return null;
        }

        HangarListViewGridUI.Reposition();
        panel.Refresh();

        List<CItemFighter> FighterList = new List<CItemFighter>();
        List<CItemTurret> TurretList = new List<CItemTurret>();
        FighterList.Clear();
        TurretList.Clear();

        if ((int)CurrHangarWindowType == (int)HangarWindowType.Fighter)
        {
            if(!SeeAll)
            {
                // Display rules are checked again here with current ownership, since a tab list
                // may hold items added under an earlier state. Tab lists already exclude "ios"
                // items, so only the see-all branch filters the platform.
                foreach (CItemFighter element in HangarTabButtonList[CurrRankTap].FighterList)
                {
                    bool AvailableAdd = false;
                    if (element.DisplayType == "0")
                    {
                        AvailableAdd = true;
                    }
                    else if (element.DisplayType == "1")
                    {
                        if (PlayerInfomation.Instance.Inven.ContainsKey(element.Index))
                        {
                            AvailableAdd = true;
                        }
                    }
                    else
                    {
                        AvailableAdd = false;
                    }
                    
                    if (AvailableAdd)
                    {
                        FighterList.Add(element);
                    }
                }
                // Rows are ordered by ascending ItemSlotAll.
                FighterList.Sort(delegate(CItemFighter p1, CItemFighter p2) { return p1.ItemSlotAll.CompareTo(p2.ItemSlotAll); });
            }
            else
            {
                foreach (CItemFighter element in AllFighterList.Where(f => f.TargetPlatform != "ios"))
                {
                    bool AvailableAdd = false;
                    if (element.DisplayType == "0")
                    {
                        AvailableAdd = true;
                    }
                    else if (element.DisplayType == "1")
                    {
                        if (PlayerInfomation.Instance.Inven.ContainsKey(element.Index))
                        {
                            AvailableAdd = true;
                        }
                    }
                    else
                    {
                        AvailableAdd = false;
                    }

                    if (AvailableAdd)
                    {
                        FighterList.Add(element);
                    }
                }
                FighterList.Sort(delegate(CItemFighter p1, CItemFighter p2) { return (p1.ItemSlotAll.CompareTo(p2.ItemSlotAll)); });
            }

            ListTotalSize = FighterList.Count;
        }
        else
        {
            if (!SeeAll)
            {
                foreach (CItemTurret element in HangarTabButtonList[CurrRankTap].TurretList)
                {
                    bool AvailableAdd = false;
                    if (element.DisplayType == "0")
                    {
                        AvailableAdd = true;
                    }
                    else if (element.DisplayType == "1")
                    {
                        if (PlayerInfomation.Instance.Inven.ContainsKey(element.Index))
                        {
                            AvailableAdd = true;
                        }
                    }
                    else
                    {
                        AvailableAdd = false;
                    }

                    if (AvailableAdd)
                    {
                        TurretList.Add(element);
                    }
                }
                TurretList.Sort(delegate(CItemTurret p1, CItemTurret p2) { return p1.ItemSlotAll.CompareTo(p2.ItemSlotAll); });
            }
            else
            {
                foreach (CItemTurret element in AllTurretList.Where(t => t.TargetPlatform != "ios"))
                {
                    bool AvailableAdd = false;
                    if (element.DisplayType == "0")
                    {
                        AvailableAdd = true;
                    }
                    else if (element.DisplayType == "1")
                    {
                        if (PlayerInfomation.Instance.Inven.ContainsKey(element.Index))
                        {
                            AvailableAdd = true;
                        }
                    }
                    else
                    {
                        AvailableAdd = false;
                    }

                    if (AvailableAdd)
                    {
                        TurretList.Add(element);
                    }
                }
                TurretList.Sort(delegate(CItemTurret p1, CItemTurret p2) { return (p1.ItemSlotAll.CompareTo(p2.ItemSlotAll)); });
            }

            ListTotalSize = TurretList.Count;
        }       

        while(listItemcnt < ListTotalSize)
        {
            // Loads the row prefab named "HangarListViewItem" from a Resources folder for each row
            // and parents it to the grid at unit scale and zero local position.
            UnityEngine.Object HangarListViewItemResource = Resources.Load("HangarListViewItem");
            GameObject HangarListViewItem = (GameObject)Instantiate(HangarListViewItemResource, Vector3.zero, Quaternion.identity);
            HangarListViewItem HangarListViewItemScript = HangarListViewItem.GetComponent<HangarListViewItem>();
            HangarListViewItem.gameObject.transform.parent = HangarListViewGridUI.gameObject.transform;
            HangarListViewItem.transform.localScale = unitScale;
            HangarListViewItem.transform.localPosition = Vector3.zero;

            if ((int)CurrHangarWindowType == (int)HangarWindowType.Fighter)
            {
                ArrHangarListViewItem.Add(HangarListViewItemScript);
                HangarListViewItemScript.SetHangarListViewItem(FighterList[listItemcnt]);
                HangarListViewItemScript.ParentHangarWindow = this;

                // The row matching CurrItem gets the focus highlight and becomes
                // CurrFocusHangarListViewItem.
                if (CurrItem.Index == FighterList[listItemcnt].Index)
                {
                    HangarListViewItemScript.SetFocusItem();
                    CurrFocusHangarListViewItem = HangarListViewItemScript;
                }
            }
            else
            {
                ArrHangarListViewItem.Add(HangarListViewItemScript);
                HangarListViewItemScript.SetHangarListViewItem(TurretList[listItemcnt]);
                HangarListViewItemScript.ParentHangarWindow = this;

                if (CurrItem.Index == TurretList[listItemcnt].Index)
                {
                    HangarListViewItemScript.SetFocusItem();
                    CurrFocusHangarListViewItem = HangarListViewItemScript;
                }
            }
            listItemcnt++;
            // The grid is repositioned and the panel refreshed after each row so the list grows
            // visibly while one row is added per frame.
            HangarListViewGridUI.Reposition();
            panel.Refresh();

            yield return null;
        }

        // The clip height is the sum of the two markers' distances from the origin; for example
        // top y 200 and bottom y -180 give 380. The scroll bar background is scaled to width 15
        // and that height.
        Vector3 Position_top = List_position_top.transform.localPosition + List_position_top.transform.parent.localPosition;
        Vector3 Position_bottom = List_position_bottom.transform.localPosition + List_position_bottom.transform.parent.localPosition;
        float ListClipsize = Mathf.Abs(Position_top.y) + Mathf.Abs(Position_bottom.y);
        Vector4 range = new Vector4(panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, ListClipsize);
        ListViewScrollBar.background.transform.localScale = new Vector3(15.0f, ListClipsize, 0.0f);

        panel.clipRange = range;
        
        bSetRankListProcess = false;
    }
    
    /// <summary>
    /// Handles a press on the current button. For a buy it first decides whether the item may be
    /// bought, then checks funds and calls BuyItem; a press on an unaffordable item shows a popup,
    /// and a press on an affordable but blocked item does nothing.
    /// </summary>
    void Pushbutton()
    {
        bool bPrevItemIsMax = false;
        // With RankType 1, the item is allowed only when the player owns at least one item in the
        // rank tab below with both stats at their maximum, and either BuyType is "GM" or the
        // player's level reaches LevelLimit. A C-rank item is allowed with no level check at all.
        if (CurrItem.RankType == 1)
        {
            if (GetItemRank(CurrItem.Index) - 1 >= 0)
            {
                switch(CurrHangarWindowType)
                {
                    case HangarWindowType.Fighter:
                        foreach(CItemFighter FighterItem in HangarTabButtonList[GetItemRank(CurrItem.Index) - 1].FighterList)
                        {
                            if(PlayerInfomation.Instance.Inven.ContainsKey(FighterItem.Index))
                            {
                                Invenitem PrevFighterInvenItem = new Invenitem();
                                PrevFighterInvenItem = PlayerInfomation.Instance.Inven[FighterItem.Index];

                                if (PrevFighterInvenItem.MOVLevel >= FighterItem.MMaxLV && PrevFighterInvenItem.HPLevel >= FighterItem.HpMaxLV)
                                {
                                    if (CurrItem.BuyType == "GM")
                                    {
                                        bPrevItemIsMax = true;
                                    }
                                    else if (CurrItem.LevelLimit <= PlayerInfomation.Instance.Level)
                                    {
                                        bPrevItemIsMax = true;
                                    }
                                }
                            }
                        }                        
                        break;
                    case HangarWindowType.Turret:

                    foreach(CItemTurret TurretItem in HangarTabButtonList[GetItemRank(CurrItem.Index) - 1].TurretList)
                    {
                        if(PlayerInfomation.Instance.Inven.ContainsKey(TurretItem.Index))
                        {
                            Invenitem PrevTurretInvenItem = new Invenitem();
                            PrevTurretInvenItem = PlayerInfomation.Instance.Inven[TurretItem.Index];

                            if (PrevTurretInvenItem.TDDMGLevel >= TurretItem.TDMaxLv && PrevTurretInvenItem.CDGLevel >= TurretItem.CDGMaxLv)
                            {
                                if (CurrItem.BuyType == "GM")
                                {
                                    bPrevItemIsMax = true;
                                }
                                else if (CurrItem.LevelLimit <= PlayerInfomation.Instance.Level)
                                {
                                    bPrevItemIsMax = true;
                                }
                            }
                        }
                    }
                        break;
                }

            }
            else if (CurrItem.Rank == "C")
            {
                bPrevItemIsMax = true;
            }
        }
        else
        {
            // Items of other RankType need only "GM" or a met level limit.
            if (CurrItem.BuyType == "GM")
            {
                bPrevItemIsMax = true;
            }
            else if (CurrItem.LevelLimit <= PlayerInfomation.Instance.Level)
            {
                bPrevItemIsMax = true;
            }
        }

        switch (CurrButtonType)
        {
            case (int)ButtonType.MedalBuy:

                int tmpCost = 0;

                // Funds are checked against the sale price when there is one; BuyItem then sends
                // the table price of CurrItem to the server.
                if (!System.Int32.TryParse(GameManager.Instance.CheckSaleCost(CurrItem.Index), out tmpCost))
                {
                    tmpCost = CurrItem.MPrice;
                }
                if (PlayerInfomation.Instance.Medal < tmpCost)
                {
                    GameManager.Instance.MainUI.StartSmallopupUI("Low_Medal", string.Format(StringDictionary.GetString(2908)), true, null, null, string.Empty);
                    return;
                }
                // The purchase is sent only when the rank and level rules above allowed it;
                // otherwise the press is dropped without a message.
                if (bPrevItemIsMax)
                {
                    BuyItem(true);
                }

                break;
            case (int)ButtonType.GoldBuy:

                int tmpCost1 = 0;

                if (!System.Int32.TryParse(GameManager.Instance.CheckSaleCost(CurrItem.Index), out tmpCost1))
                {
                    tmpCost1 = CurrItem.GPrice;
                }

                if (PlayerInfomation.Instance.Money < tmpCost1)
                {
                    GameManager.Instance.MainUI.StartSmallopupUI("Low_Gold", string.Format(StringDictionary.GetString(2909)), true, null, null, string.Empty);
                    return;
                }
                if (bPrevItemIsMax)
                {
                    BuyItem(false);
                }

                break;
            // The use button equips the item locally and on the server, then redraws so the button
            // becomes the equipped one.
            case (int)ButtonType.USING:
                if (SoundManager.Instance)
                {
                    SoundManager.Instance.Play("Success");
                }
                EquipItem();
                SetWindowImage(CurrItem.Index);
                
                break;
            case (int)ButtonType.Equip:
                break;
        }
    }

    //리스트뷰 초기화
    public void ClearHangarList()
    {        
        int childCount = this.HangarListViewGridUI.gameObject.transform.childCount;
        for (int index = 0; index < childCount; index++)
        {
            Transform childTransform = this.HangarListViewGridUI.gameObject.transform.GetChild(index);
            if (childTransform)
            {
                Destroy(childTransform.gameObject);
            }
        }

        ArrHangarListViewItem.Clear();
    }

    /// <summary>
    /// Sizes and centres Backboard between the two corner markers, then converts its world position
    /// and scale into a normalised viewport rect for the main UI's perspective camera so the 3D
    /// model renders over that area.
    /// </summary>
    public void CalcHangarPerspectivecameraRect()
    {

        Vector3 Position_topLeft = MeshPosition_x.transform.localPosition + MeshPosition_x.transform.parent.localPosition;
        Vector3 Position_bottomRight = MeshPosition_y.transform.localPosition + MeshPosition_y.transform.parent.localPosition;
        Backboard.transform.localScale = new Vector3(Mathf.Abs(Position_bottomRight.x) + Mathf.Abs(Position_topLeft.x), Mathf.Abs(Position_bottomRight.y) + Mathf.Abs(Position_topLeft.y));
        Backboard.transform.localPosition = (Position_topLeft + Position_bottomRight) / 2.0f;

        // The conversion divides x by the aspect ratio and maps -1..1 to 0..1. For example, with a
        // 16:9 screen the ratio is about 1.778, and a Backboard at world x 0.889 gives (0.889 /
        // 1.778 + 1) * 0.5 = 0.75.
        float ratio = (float)(Screen.width) / (float)(Screen.height);
        float startX = (Backboard.transform.position.x / ratio + 1f) * 0.5f;
        float startY = (Backboard.transform.position.y + 1f) * 0.5f;
        float width = 0.5f * Backboard.transform.lossyScale.x / ratio;
        float height = 0.5f * Backboard.transform.lossyScale.y;
        float temp = 1.0f / (float)Screen.width;
        float temp2 = 1.0f / (float)Screen.height;
        // The rect's corner is the centre minus half the size, shifted one pixel right and one
        // pixel down.
        Rect newRect = new Rect(startX - 0.5f * width + (1.0f / (float)Screen.width), startY - 0.5f * height - (1.0f / (float)Screen.height), width, height);

        if (GameManager.Instance.MainUI.PerspectiveCamera)
        {
            GameManager.Instance.MainUI.PerspectiveCamera.rect = newRect;
            // Depth 5 keeps this camera drawing in a fixed order against the other cameras.
            GameManager.Instance.MainUI.PerspectiveCamera.depth = 5.0f;
        }
    }

    void CalcShakeByAcceleration()
    {
        // Tilt moves the background 50 local units per unit of acceleration on each axis, so an x
        // acceleration of 0.2 shifts it 10 units right of its resting position.
        float ax = Input.acceleration.x;
        float ay = Input.acceleration.y;
        if(BackgroundTexture)
        {
            BackgroundTexture.localPosition = new Vector3(BackgroundTextureDefaultPos.x + ax * 50.0f, BackgroundTextureDefaultPos.y + ay * 50.0f, BackgroundTextureDefaultPos.z);
        }
    }

    /// <summary>
    /// Sends a purchase of one unit of CurrItem, paying with medals or gold at the table price. The
    /// window type picks namespace value 5 for fighters or 6 for turrets, leaves a breadcrumb
    /// string and records the index on the matching hangar UI before the request is sent.
    /// </summary>
    public void BuyItem(bool IsMedalBuy)
    {
        string BuyType;
        string BuyItemindex = CurrItem.Index.ToString();
        string BuyCount = (1).ToString();
        string BuyCost;

        if (IsMedalBuy)
        {
            BuyType = "M";
            BuyCost = CurrItem.MPrice.ToString();
        }
        else
        {
            BuyType = "G";
            BuyCost = CurrItem.GPrice.ToString();
        }

        int NameSpace = 0;
        switch (CurrHangarWindowType)
        {
            case HangarWindowType.Fighter:
                CrittercismInit.SetLeaveBreadcrumb("Buying Plane_ index : " + CurrItem.Index);
                NameSpace = 5;
                GameManager.Instance.MainUI.HangarFighterUI.SetCurrIndex(CurrItem.Index);
                break;
            case HangarWindowType.Turret:
                CrittercismInit.SetLeaveBreadcrumb("Buying Weapon_ index : " + CurrItem.Index);
                NameSpace = 6;
                GameManager.Instance.MainUI.HangarTurretUI.SetCurrIndex(CurrItem.Index);
                break;
        }

        ServerManager.Instance.BuyItem(BuyType, BuyItemindex, BuyCount, BuyCost, NameSpace);
    }
    

    /// <summary>
    /// Equips CurrItem: the server request is sent only for owned items, but the player's equipped
    /// aircraft or turret is set locally whenever the index is in m_mapItemBase. An item not in the
    /// fighter table is treated as a turret.
    /// </summary>
    public void EquipItem()
    {
        if (DataTable.Instance.m_mapItemBase.ContainsKey(CurrItem.Index))
        {
            if (PlayerInfomation.Instance.Inven.ContainsKey(CurrItem.Index))
            {
                ServerManager.Instance.EquipBaseItem(CurrItem.Index, 0, false);
            }
        }
        else
        {
            return;
        }

        if (DataTable.Instance.m_mapItemFighter.ContainsKey(CurrItem.Index))
        {
            PlayerInfomation.Instance.EquipAircraft = CurrItem.Index;
            // Equipping a fighter always resets the equipped skin to 0, the plain aircraft.
            PlayerInfomation.Instance.EquipSkin = 0;
        }
        else
        {
            PlayerInfomation.Instance.EquipTurret = CurrItem.Index;
        }        
    }

    /// <summary>
    /// Either rebuilds the rows from scratch or rebinds the existing ones, then sets the clip
    /// height and scroll bar size at once; both coroutines set them again when they end.
    /// </summary>
    public void RefreshList(bool IsRebuild = true)
    {
        if (IsRebuild)
        {
            ClearHangarList();
            StartCoroutine(SetItemList());
        }
        else
        {
            StartCoroutine(RefreshListforeach());
        }        

        Vector3 Position_top = List_position_top.transform.localPosition + List_position_top.transform.parent.localPosition;
        Vector3 Position_bottom = List_position_bottom.transform.localPosition + List_position_bottom.transform.parent.localPosition;
        float ListClipsize = Mathf.Abs(Position_top.y) + Mathf.Abs(Position_bottom.y);
        Vector4 range = new Vector4(panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, ListClipsize);
        ListViewScrollBar.background.transform.localScale = new Vector3(15.0f, ListClipsize, 0.0f);
        panel.clipRange = range;
    }

    /// <summary>
    /// Rebinds every row to the current data for its item, one per frame, so prices and ownership
    /// shown on the rows update without recreating them. The row for CurrItem takes the focus
    /// highlight, and the previous focus row is reset to its plain look.
    /// </summary>
    IEnumerator RefreshListforeach()
    {

        int i = 0;
        foreach (HangarListViewItem element in ArrHangarListViewItem)
        {
            CItemBase pItem = new CItemBase();
            // Each row's item index must still be in m_mapItemBase, since it is looked up without
            // a check.
            pItem = DataTable.Instance.m_mapItemBase[element.pItem.Index];
            element.SetHangarListViewItem(pItem);
            if (CurrItem.Index == pItem.Index)
            {
                if (CurrFocusHangarListViewItem != null && element != CurrFocusHangarListViewItem)
                {
                    CurrFocusHangarListViewItem.SetWhiteBox();
                    CurrFocusHangarListViewItem = element;
                }
                element.SetFocusItem();
            }
            yield return null;
            i++;
        }
        Vector3 Position_top = List_position_top.transform.localPosition + List_position_top.transform.parent.localPosition;
        Vector3 Position_bottom = List_position_bottom.transform.localPosition + List_position_bottom.transform.parent.localPosition;
        float ListClipsize = Mathf.Abs(Position_top.y) + Mathf.Abs(Position_bottom.y);
        Vector4 range = new Vector4(panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, ListClipsize);
        ListViewScrollBar.background.transform.localScale = new Vector3(15.0f, ListClipsize, 0.0f);
        panel.clipRange = range;
    }

    /// <summary>
    /// The buy buttons are hidden while the upgrade panel is open and shown again by
    /// HideUpgradePanel.
    /// </summary>
    public void ShowUpgradePanel()
    {
        UpgradeWindow.Show(CurrItem.Index);
        ButtonSetObject.SetActive(false);
    }

    public void HideUpgradePanel()
    {
        UpgradeWindow.Hide();
        ButtonSetObject.SetActive(true);
    }

    /// <summary>
    /// Switches to the list of every rank; ignored when already in that mode or while a list build
    /// is running. Resetting PrevRankTap makes the next tab click rebuild the list instead of only
    /// refreshing it.
    /// </summary>
    void PushAllSee()
    {
        if (SeeAll || bSetRankListProcess)
        {
            return;
        }

        SeeAll = true;

        PrevRankTap = 99;

        FocusTabSprite.gameObject.transform.parent = AllSeeButton.transform;
        FocusTabSprite.gameObject.transform.localPosition = Vector3.zero;
        FocusTabSprite.gameObject.transform.localScale = Vector3.one;

        for (int i = 0; i < HangarTabButtonList.Count; i++)
        {
            HangarTabButtonList[i].SetInitButtonBG();
        }

        StartCoroutine(SetItemList());
    }

    /// <summary>
    /// Does nothing when UnLockDescription is unassigned, including not updating IsLock or the
    /// cached text. By default a call shows the lock, clears the text and shows the lock sprite.
    /// </summary>
    void SetLockMark(bool IsLock_ = true, string strDesc = null, bool ShowLockSprite = true)
    {
        if (UnLockDescription)
        {
            IsLock = IsLock_;
            UnLockDescription.SetActive(IsLock);
            strUnLockDescription = strDesc;
            UnLockDescriptionLabel.text = strDesc;
            UnLockSprite.gameObject.SetActive(ShowLockSprite);
        }
    }

    /// <summary>
    /// Steps the preview one position left through the plain aircraft and the skins, ignored while
    /// the upgrade window is active. With three skins: 0 goes to -1, showing the plain aircraft,
    /// and -1 goes to -2, which wraps to 2, the last skin.
    /// </summary>
    void PushLeftArrowButton()
    {
        if(UpgradeWindow.GameActivity)
        {
            return;
        }

        // CurrItem must be a fighter here; this is reached only when the arrows are visible, which
        // SetWindowImage allows only for fighters with skins.
        CItemFighter FighterItem = DataTable.Instance.m_mapItemFighter[CurrItem.Index];
    
        SkinPositon--;
        if (SkinPositon == -1)
        {
            SetFighterStateInfo();
            GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.ChangeAircraft(FighterItem.Index, 0);            
        }
        else if (SkinPositon < -1)
        {
            SkinPositon = m_skindata.Count - 1;
            SetSkinStateInfo(FighterItem, true);                        
        }
        else
        {
            SetSkinStateInfo(FighterItem, true);            
        }
    }

    /// <summary>
    /// Steps one position right. With three skins: 2 goes to 3, showing the plain aircraft with the
    /// position left at 3; the next press goes to 4, which wraps to 0. A left press from 3 goes
    /// back to skin 2.
    /// </summary>
    void PushRightArrowButton()
    {
        if(UpgradeWindow.GameActivity)
        {
            return;
        }

        CItemFighter FighterItem = DataTable.Instance.m_mapItemFighter[CurrItem.Index];

        SkinPositon++;

        if (SkinPositon == m_skindata.Count)
        {
            SetFighterStateInfo();
            GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.ChangeAircraft(FighterItem.Index, 0);
        }
        else if(SkinPositon > m_skindata.Count)
        {
            SkinPositon = 0;
            SetSkinStateInfo(FighterItem, true);
        }
        else
        {
            SetSkinStateInfo(FighterItem, true);
        }
    }

    /// <summary>
    /// Switches to the fighter stats panel, hides the skin panel and counter, and sets both arrow
    /// labels to the "스킨" key.
    /// </summary>
    void SetFighterStateInfo()
    {
        IsFighterState = true;

        if(FighterStateInfoObject)
        {
            FighterStateInfoObject.gameObject.SetActive(true);
        }

        if(SkinStateInfoObject)
        {
            mSkinStateInfoObjectClass.Hide();
        }

        if (SkinCountLabel)
        {
            SkinCountLabel.gameObject.SetActive(false);
        }
        
        if(LeftArrowLabel)
        {
            LeftArrowLabel.text = StringDictionary.GetString("스킨");
        }
        if(RightArrowLabel)
        {
            RightArrowLabel.text = StringDictionary.GetString("스킨");
        }
    }

    /// <summary>
    /// Switches to the skin panel and shows the skin at SkinPositon. With Showmode false it first
    /// moves SkinPositon to the equipped skin when CurrItem is the equipped aircraft. It returns
    /// false when there are no skins or the position is past the end, after the panels have already
    /// switched, and the callers then restore the fighter panel.
    /// </summary>
    bool SetSkinStateInfo(CItemFighter pfighter, bool Showmode = false)
    {
        IsFighterState = false;

        if (FighterStateInfoObject)
        {
            FighterStateInfoObject.gameObject.SetActive(false);
        }

        if (SkinStateInfoObject)
        {
            mSkinStateInfoObjectClass.Show();
        }

        if(false == Showmode)
        {
            if (PlayerInfomation.Instance.EquipAircraft == CurrItem.Index)
            {
                if (m_skindata.Count > 0)
                {
                    int i = 0;
                    foreach (FighterSkinData element in m_skindata)
                    {
                        if (element.Index == PlayerInfomation.Instance.EquipSkin)
                        {
                            SkinPositon = i;
                        }
                        i++;
                    }

                }
                else
                {
                    return false;
                }
            }
        }

        if (m_skindata.Count > 0)
        {
            if (m_skindata.Count > SkinPositon)
            {
                GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.ChangeAircraft(pfighter.Index, m_skindata[SkinPositon].Index);
                mSkinStateInfoObjectClass.SetSkinInfo(pfighter, m_skindata[SkinPositon], IsLock, strUnLockDescription);

                string LeftString = string.Empty;
                string RightString = string.Empty;

                // Arrow labels name where each arrow leads: between skins both read "스킨". On the
                // last skin the right arrow reads "기체", and on the first the left one does. With a
                // single skin the last-skin branch wins, because it is tested before the
                // first-skin branch.
                if (m_skindata.Count - 1 > SkinPositon && 0 < SkinPositon)
                {
                    LeftString = "스킨";
                    RightString = "스킨";
                }
                else if (m_skindata.Count - 1 == SkinPositon)
                {
                    LeftString = "스킨";
                    RightString = "기체";
                }
                else if (SkinPositon == 0)
                {
                    LeftString = "기체";
                    RightString = "스킨";
                }

                if (LeftArrowLabel)
                {
                    LeftArrowLabel.text = StringDictionary.GetString(LeftString);
                }
                if (RightArrowLabel)
                {
                    RightArrowLabel.text = StringDictionary.GetString(RightString);
                }

                if (SkinCountLabel)
                {
                    SkinCountLabel.gameObject.SetActive(true);
                    // Shows a one-based counter, so position 1 of 3 skins reads "2/3".
                    SkinCountLabel.text = (SkinPositon + 1).ToString() + "/" + m_skindata.Count.ToString();
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// One purchase button and its labels and marks; the hangar keeps one per ButtonType plus the
    /// event button.
    /// </summary>
    [System.Serializable]
    public class ButtonObject
    {
        /// <summary>
        /// Lower values have priority in SetButtonImage, which only ever lowers the state from
        /// None.
        /// </summary>
        public enum MarkState
        {
            Event = 0,
            Sale,
            New,
            None
        }

        public GameObject ButtonTypeObject;
        public UIButton Button;
        public UISprite ButtonSprite;
        public UILabel BeforeCostLabel;
        public UILabel CostLabel;
        public GameObject SaleMarkObj;
        public GameObject newMarkObj;
        public UISprite CoinSprite;

        /// <summary>
        /// Gold prices use WWUtil.GetGold, while other prices use the "n0" format, a whole number
        /// with culture group separators such as 12,500. The state shows at most one of the sale
        /// and new marks.
        /// </summary>
        public void SetCostLabel(int cost, MarkState state, bool isGold)
        {
            if (CostLabel)
            {
                if (isGold)
                {
                    CostLabel.text = WWUtil.GetGold(cost);
                }
                else
                {
                    CostLabel.text = string.Format("{0:n0}", cost);
                }
            }

            switch (state)
            {
                case MarkState.None:
                    if (SaleMarkObj)
                        SaleMarkObj.gameObject.SetActive(false);

                    if (newMarkObj)
                        newMarkObj.SetActive(false);
                    break;
                case MarkState.New:
                    if (SaleMarkObj)
                        SaleMarkObj.gameObject.SetActive(false);

                    if (newMarkObj)
                        newMarkObj.SetActive(true);
                    break;
                case MarkState.Sale:
                    if (SaleMarkObj)
                        SaleMarkObj.gameObject.SetActive(true);

                    if (newMarkObj)
                        newMarkObj.SetActive(false);
                    break;
                // Event has no case of its own and falls here, hiding both marks.
                default:
                    if (SaleMarkObj)
                        SaleMarkObj.gameObject.SetActive(false);

                    if (newMarkObj)
                        newMarkObj.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Fills the before and after prices on the sale button and swaps its sprite and coin icon
        /// between the medal and gold looks. Medal prices use the "n0" format and gold prices
        /// WWUtil.GetGold, the opposite flag sense from SetCostLabel's isGold.
        /// </summary>
        public void SetSaleCost(int beforeCost, int afterCost, bool isMedal)
        {
            if (BeforeCostLabel)
            {
                if (isMedal)
                {
                    BeforeCostLabel.text = string.Format("{0:n0}", beforeCost);
                }
                else
                {
                    BeforeCostLabel.text = WWUtil.GetGold(beforeCost);
                }
            }

            if (CostLabel)
            {
                if (isMedal)
                {
                    CostLabel.text = string.Format("{0:n0}", afterCost);
                }
                else
                {
                    CostLabel.text = WWUtil.GetGold(afterCost);
                }
            }

            if (ButtonSprite)
            {
                ButtonSprite.spriteName = isMedal ? "hangar_btn_violet_n3" : "hangar_btn_n3";
            }

            if (CoinSprite)
            {
                CoinSprite.spriteName = isMedal ? "shop_icon_medal" : "shop_icon_gold";
            }
        }

    }

    /// <summary>
    /// One labelled stat bar in the attribute panel.
    /// </summary>
    [System.Serializable]
    public class AttributeObject
    {
        public UILabel AttributeLabel;
        public UISlider AttributeSlider;

        /// <summary>
        /// The name is a string key translated through StringDictionary. The value is passed to the
        /// slider as given, so values above 1, such as six missile slots giving 1.2, reach it
        /// unchanged.
        /// </summary>
        public void SetAttribute(string name, float sliderValue)
        {
            if (AttributeLabel)
            {
                AttributeLabel.text = StringDictionary.GetString(name);
            }
            if (AttributeSlider)
            {
                AttributeSlider.sliderValue = sliderValue;
            }
        }
    }


}
