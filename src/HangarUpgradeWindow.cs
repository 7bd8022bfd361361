/*
 * Drives a hangar upgrade panel that shows two upgradeable stat rows for one owned item and sends
 * stat upgrade requests to the server. Show stores the item key in CurrIndex, slides the panel in
 * and fills the rows: row 0 is HP for fighters or TDDMG for turrets, and row 1 is MOV for fighters
 * or CDG for turrets. Each Upgrade method reads CurrIndex, looks up the price for the current
 * level and checks gold, then hands off to OnFighterUpgrade or OnTurretUpgrade, which call
 * ServerManager and set IsUpgradeProcessing. That flag blocks further upgrades until
 * RefreshUpdateWindowState clears it, redraws the rows and sends an equip request. Show must run
 * before any Upgrade method, because they all index the inventory and data tables by CurrIndex.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LitJson;

using UnityEngine;

/// <summary>
/// One stat row of the panel. The class is serializable, so Unity can show and edit the
/// AttributeSet list entries in the Inspector. Every widget field except AttributeObject is
/// null-checked before use.
/// </summary>
[System.Serializable]
public class Attribute
{
    /// <summary>
    /// Root object of the row; IsEnableUpgrade recolors every sprite and label under it, so it must
    /// be assigned.
    /// </summary>
    public GameObject AttributeObject;

    public UIButton UpgradeButton;

    public UISprite UpgradeButtonSprite;
    public UISprite ArrowSprite;

    public UILabel AttributeName;
    public UILabel CostLabel;
    public UILabel BeforeAttribute;
    public UILabel AfterAttribute;


    /// <summary>
    /// Writes each text only if its label is assigned; Unity objects test false when unassigned or
    /// destroyed. Empty before and after strings leave only the stat name visible, which is how
    /// maxed rows are drawn.
    /// </summary>
    public void SetAttribute(string Name, string before, string after)
    {
        if (AttributeName)
        {
            AttributeName.text = Name;
        }
       

        if (BeforeAttribute)
        {
            BeforeAttribute.text = before;
        }
        if (AfterAttribute)
        {
            AfterAttribute.text = after;
        }
    }

    /// <summary>
    /// A positive cost is formatted by WWUtil.GetGold. Zero or a negative value shows dictionary
    /// string 1055 instead; the maxed branches pass 0 on purpose to get this text.
    /// </summary>
    public void SetCost(int cost)
    {
        if (CostLabel)
        {
            if (cost > 0)
                CostLabel.text = WWUtil.GetGold(cost);
            else
                CostLabel.text = string.Format(StringDictionary.GetString(1055));

        }

    }

    /// <summary>
    /// Enabling shows the arrow and the button, turns the button collider back on and tints
    /// everything white. Disabling hides the arrow and turns off the button collider while leaving
    /// the button object active, then tints everything gray. The button can stay visible but no
    /// longer takes clicks.
    /// </summary>
    public void IsEnableUpgrade(bool Isenable)
    {
        if (Isenable)
        {
            if (ArrowSprite)
            {
                ArrowSprite.gameObject.SetActive(true);
            }
            if (UpgradeButton)
            {
                UpgradeButton.gameObject.SetActive(true);
                // NGUI routes clicks through colliders, so this line decides whether the button
                // reacts. The else branch turns it off.
                UpgradeButton.collider.enabled = true;
            }

            // GetComponentsInChildren without includeInactive skips inactive objects. In this
            // branch the arrow was activated just above, so it is tinted too. In the disable
            // branch the arrow is hidden first and keeps its old color.
            UISprite[] sp = AttributeObject.GetComponentsInChildren<UISprite>();
            LogManager.ShowLog("IsEnableUpgrade UIsprite Size : " + sp.Length);
            foreach (UISprite s in sp)
            {
                s.color = Color.white;
            }

            UILabel[] lb = AttributeObject.GetComponentsInChildren<UILabel>();
            foreach (UILabel L in lb)
            {
                L.color = Color.white;
            }


        }
        else
        {
            if (ArrowSprite)
            {
                ArrowSprite.gameObject.SetActive(false);
            }
            if (UpgradeButton)
            {
                UpgradeButton.collider.enabled = false;
            }

            UISprite[] sp = AttributeObject.GetComponentsInChildren<UISprite>();
            foreach (UISprite s in sp)
            {
                s.color = Color.gray;
            }

            UILabel[] lb = AttributeObject.GetComponentsInChildren<UILabel>();
            foreach (UILabel L in lb)
            {
                L.color = Color.gray;
            }
        }
    }
}
/// <summary>
/// Upgrade panel for the item at CurrIndex. Public methods Show, Hide, UpgradeHP, UpgradeTDM, their
/// _Tut variants and RefreshUpdateWindowState are the entry points. Fighters and turrets share the
/// same two rows.
/// </summary>
public class HangarUpgradeWindow : MonoBehaviour
{
    public GameObject TutorialButton;
    private enum WindowState : int
    {
        first,
        second
    };

    /// <summary>
    /// Needs at least two entries. Index 0 holds HP or TDDMG and index 1 holds MOV or CDG; Show and
    /// the Set methods index both without a bounds check.
    /// </summary>
    public List<Attribute> AttributeSet = new List<Attribute>();
    
    /// <summary>
    /// Inventory key of the displayed item, set only by Show and read by every other method.
    /// </summary>
    int CurrIndex;
    bool IsFighter = true;
    /// <summary>
    /// True while the panel is open. Show skips the slide-in tween when it is already true, so
    /// showing another item while open just refreshes the rows.
    /// </summary>
    public bool GameActivity;
    /// <summary>
    /// Set true right before a server upgrade call, so repeated clicks are ignored. Cleared by Show
    /// and RefreshUpdateWindowState.
    /// </summary>
    bool IsUpgradeProcessing = false;

    /// <summary>
    /// Set by the _Tut wrappers. It waives the gold check and is sent to the server as 1, and it is
    /// reset only after a request is actually sent.
    /// </summary>
    bool Istutorial = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns before doing anything if the key is not owned, so CurrIndex keeps the previous item.
    /// If the key is in neither the fighter table nor the turret table, the panel becomes active
    /// but the rows keep their old contents.
    /// </summary>
    public void Show(int Itemindex)
    {

        if (false == PlayerInfomation.Instance.Inven.ContainsKey(Itemindex))
            return;

        CurrIndex = Itemindex;
        gameObject.SetActive(true);

        if (false == GameActivity)
        {
            TweenPosition tp = gameObject.GetComponent(typeof(TweenPosition)) as TweenPosition;
            if (tp)
            {
                LogManager.ShowLogWarning("tweenposition");
                tp.gameObject.SetActive(true);
                // Moving the panel to y = -161 first makes TweenPosition.Begin, which tweens from
                // the current position, slide it up to 0 over 0.3 seconds.
                tp.position = new Vector3(0, -161, 0);
                TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, 0, 0));
            }
            else
            {
                LogManager.ShowLogWarning("!tweenposition");
            }

        }

        GameActivity = true;

        // Clears a pending flag left by an earlier item, so the new item can be upgraded at once.
        IsUpgradeProcessing = false;

        // The fighter table is checked first, so a key present in both tables is treated as a
        // fighter.
        if (DataTable.Instance.m_mapItemFighter.ContainsKey(Itemindex))
        {
            AttributeSet[0].AttributeObject.gameObject.SetActive(true);
            AttributeSet[1].AttributeObject.gameObject.SetActive(true);

            IsFighter = true;
            SetFighterAttribute();
        }
        else if (DataTable.Instance.m_mapTurretData.ContainsKey(Itemindex))
        {
            AttributeSet[0].AttributeObject.gameObject.SetActive(true);
            AttributeSet[1].AttributeObject.gameObject.SetActive(true);

            IsFighter = false;
            SetTurretAttribute();
        }
        else
            return;


    }

    /// <summary>
    /// Starts a 0.3 second tween from 0 down to -161, clears GameActivity so the next Show replays
    /// the slide-in, and deactivates the panel in the same call.
    /// </summary>
    public void Hide()
    {

        TweenPosition tp = gameObject.GetComponent(typeof(TweenPosition)) as TweenPosition;
        if (tp)
        {
            LogManager.ShowLogWarning("tweenposition");
            tp.gameObject.SetActive(true);
            tp.position = new Vector3(0, 0, 0);
            TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, -161, 0));
        }
        else
        {
            LogManager.ShowLogWarning("!tweenposition");
        }
        GameActivity = false;
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Redraws both fighter rows from the inventory levels and the fighter table: MOV goes to row 1
    /// and HP to row 0. A stat whose level equals its max shows only its name, cost 0 and a
    /// disabled row. Otherwise "before" shows the current level and "after" shows the next level,
    /// or string 1055 once the next level reaches the max. Example with MMaxLV 5: at MOVLevel 3,
    /// after shows 4 and the cost is MLvUpGold3. At level 4, next is 5 ≥ 5, so after becomes string
    /// 1055 and the cost is MLvUpGold4.
    /// </summary>
    void SetFighterAttribute()
    {
        int Itemindex = CurrIndex;
        Invenitem pPlayerInven = new Invenitem();
        // The new instances above are replaced at once. Indexing throws KeyNotFoundException if
        // CurrIndex is missing, which Show guards against.
        pPlayerInven = PlayerInfomation.Instance.Inven[Itemindex];


        CItemFighter pFighterInfo = new CItemFighter();
        pFighterInfo = DataTable.Instance.m_mapItemFighter[Itemindex];

        // Only an exact match with the max counts as maxed. A level above the max goes through the
        // upgradeable branch.
        if (pPlayerInven.MOVLevel == (int)pFighterInfo.MMaxLV)
        {
            string attribute = StringDictionary.GetString(1006);
            string before = string.Empty;
            string after = string.Empty;

            AttributeSet[1].SetAttribute(attribute, before, after);
            AttributeSet[1].SetCost(0);
            AttributeSet[1].IsEnableUpgrade(false);
        }
        else
        {
            string attribute = StringDictionary.GetString(1006);
            int level = pPlayerInven.MOVLevel;
            // The bracketed hex tag is NGUI color markup around the level prefix, and [-] ends it,
            // so only the number keeps the label's own color.
            string before = "[FFFACD]" + StringDictionary.GetString(13158) + ":[-]" + level.ToString();
            string after;
            int nextlevel = pPlayerInven.MOVLevel + 1;
            if (nextlevel >= (int)pFighterInfo.MMaxLV)
                after = string.Format(StringDictionary.GetString(1055));
            else
                after = "[FFFACD]" + StringDictionary.GetString(13158) + ":[-]" + nextlevel.ToString();

            AttributeSet[1].SetAttribute(attribute, before, after);

            // Only levels 1 to 5 have a price field. Any other level leaves the cost label with
            // its previous text while the row is still enabled.
            switch (pPlayerInven.MOVLevel)
            {
                case 1:
                    AttributeSet[1].SetCost((int)pFighterInfo.MLvUpGold1);
                    break;
                case 2:
                    AttributeSet[1].SetCost((int)pFighterInfo.MLvUpGold2);
                    break;
                case 3:
                    AttributeSet[1].SetCost((int)pFighterInfo.MLvUpGold3);
                    break;
                case 4:
                    AttributeSet[1].SetCost((int)pFighterInfo.MLvUpGold4);
                    break;
                case 5:
                    AttributeSet[1].SetCost((int)pFighterInfo.MLvUpGold5);
                    break;
            }
            AttributeSet[1].IsEnableUpgrade(true);

        }

        // Same steps as the MOV block, using HpMaxLV and the HP price fields on row 0.
        if (pPlayerInven.HPLevel == (int)pFighterInfo.HpMaxLV)
        {
            string attribute = StringDictionary.GetString(1007);
            string before = string.Empty;
            string after = string.Empty;

            AttributeSet[0].SetAttribute(attribute, before, after);
            AttributeSet[0].SetCost(0);
            AttributeSet[0].IsEnableUpgrade(false);
        }
        else
        {
            string attribute = StringDictionary.GetString(1007);
            int level = pPlayerInven.HPLevel;
            string before = "[FFFACD]" + StringDictionary.GetString(13158) + ":[-]" + level.ToString();
            string after;
            int nextlevel = pPlayerInven.HPLevel + 1;
            if (nextlevel >= (int)pFighterInfo.HpMaxLV)
                after = string.Format(StringDictionary.GetString(1055));
            else
                after = "[FFFACD]" + StringDictionary.GetString(13158) + ":[-]" + nextlevel.ToString();
            AttributeSet[0].SetAttribute(attribute, before, after);

            switch (pPlayerInven.HPLevel)
            {
                case 1:
                    AttributeSet[0].SetCost((int)pFighterInfo.HPLvUpGold1);
                    break;
                case 2:
                    AttributeSet[0].SetCost((int)pFighterInfo.HPLvUpGold2);
                    break;
                case 3:
                    AttributeSet[0].SetCost((int)pFighterInfo.HPLvUpGold3);
                    break;
                case 4:
                    AttributeSet[0].SetCost((int)pFighterInfo.HPLvUpGold4);
                    break;
                case 5:
                    AttributeSet[0].SetCost((int)pFighterInfo.HPLvUpGold5);
                    break;
            }

            AttributeSet[0].IsEnableUpgrade(true);
        }
    }


    /// <summary>
    /// Turret version of SetFighterAttribute: CDG on row 1 and TDDMG on row 0, with the same maxed
    /// test, 1055 text and price lookup by level 1 to 5.
    /// </summary>
    void SetTurretAttribute()
    {
        LogManager.ShowLogWarning("UPgrade_ SetTurretAttribute()");
        int Itemindex = CurrIndex;
        Invenitem pInven = new Invenitem();
        pInven = PlayerInfomation.Instance.Inven[Itemindex];

        LogManager.ShowLogWarning("UPgrade_ SetTurretAttribute()_Itemindex" + Itemindex);


        CItemTurret pTurretInfo = new CItemTurret();
        pTurretInfo = DataTable.Instance.m_mapTurretData[Itemindex];


        if (pInven.CDGLevel == (int)pTurretInfo.CDGMaxLv)
        {
            string attribute = StringDictionary.GetString(1010);
            string before = string.Empty;
            string after = string.Empty;

            AttributeSet[1].SetAttribute(attribute, before, after);
            AttributeSet[1].SetCost(0);
            AttributeSet[1].IsEnableUpgrade(false);
        }
        else
        {
            string attribute = StringDictionary.GetString(1010);
            int level = pInven.CDGLevel;
            string before = "[FFFACD]" + StringDictionary.GetString(13158) + ":[-]" + level.ToString();
            string after;
            int nextlevel = pInven.CDGLevel + 1;
            if (nextlevel >= (int)pTurretInfo.CDGMaxLv)
                after = string.Format(StringDictionary.GetString(1055));
            else
                after = "[FFFACD]" + StringDictionary.GetString(13158) + ":[-]" + nextlevel.ToString();

            AttributeSet[1].SetAttribute(attribute, before, after);

            switch (pInven.CDGLevel)
            {
                case 1:
                    AttributeSet[1].SetCost((int)pTurretInfo.CDGLvUpGold1);
                    break;
                case 2:
                    AttributeSet[1].SetCost((int)pTurretInfo.CDGLvUpGold2);
                    break;
                case 3:
                    AttributeSet[1].SetCost((int)pTurretInfo.CDGLvUpGold3);
                    break;
                case 4:
                    AttributeSet[1].SetCost((int)pTurretInfo.CDGLvUpGold4);
                    break;
                case 5:
                    AttributeSet[1].SetCost((int)pTurretInfo.CDGLvUpGold5);
                    break;
            }
            AttributeSet[1].IsEnableUpgrade(true);
        }

        LogManager.ShowLogWarning("pPlayerInvenItem.TDDMGLevel:" + pInven.TDDMGLevel);
        // TDDMG uses TDMaxLv for both the maxed test and the next-level test.
        if (pInven.TDDMGLevel == (int)pTurretInfo.TDMaxLv)
        {
            string attribute = StringDictionary.GetString(1009);
            string before = string.Empty;
            string after = string.Empty;

            AttributeSet[0].SetAttribute(attribute, before, after);
            AttributeSet[0].SetCost(0);
            AttributeSet[0].IsEnableUpgrade(false);
        }
        else
        {
            string attribute = StringDictionary.GetString(1009);
            int level = pInven.TDDMGLevel;
            string before = "[FFFACD]" + StringDictionary.GetString(13158) + ":[-]" + level.ToString();
            string after;
            int nextlevel = pInven.TDDMGLevel + 1;
            if (nextlevel >= (int)pTurretInfo.TDMaxLv)
                after = string.Format(StringDictionary.GetString(1055));
            else
                after = "[FFFACD]" + StringDictionary.GetString(13158) + ":[-]" + nextlevel.ToString();
            AttributeSet[0].SetAttribute(attribute, before, after);

            switch (pInven.TDDMGLevel)
            {
                case 1:
                    AttributeSet[0].SetCost((int)pTurretInfo.TDLvUpGold1);
                    break;
                case 2:
                    AttributeSet[0].SetCost((int)pTurretInfo.TDLvUpGold2);
                    break;
                case 3:
                    AttributeSet[0].SetCost((int)pTurretInfo.TDLvUpGold3);
                    break;
                case 4:
                    AttributeSet[0].SetCost((int)pTurretInfo.TDLvUpGold4);
                    break;
                case 5:
                    AttributeSet[0].SetCost((int)pTurretInfo.TDLvUpGold5);
                    break;
            }

            AttributeSet[0].IsEnableUpgrade(true);
        }

    }

    /// <summary>
    /// Buys one MOV level. A level at or above MMaxLV does nothing. A level outside 1 to 5 leaves
    /// nPrice at 0 and returns at the price guard. Too little gold opens the Low_Gold popup.
    /// Neither Money nor the level is changed here; the panel is redrawn later by
    /// RefreshUpdateWindowState.
    /// </summary>
    private void UpgradeMov()
    {
        if (IsUpgradeProcessing == true)
            return;

        Invenitem pInven = new Invenitem();
        pInven = PlayerInfomation.Instance.Inven[CurrIndex];

        CItemFighter pFighterInfo = new CItemFighter();
        pFighterInfo = DataTable.Instance.m_mapItemFighter[CurrIndex];

        int nMaxLevel = (int)pFighterInfo.MMaxLV;

        string strUpgradePrice = null;
        string strUpgradeStats = null; // upgrade stats : HP, MOV, TDDMG, CDG
        string strUpgradeItemId = null; // Upgrade Item Index
        string strUpgradeStatsNextLevel = null; // Inven[CurIndex]. update by hand
        string strUpgradeChangeId = null; //Change Equip Item to Other Index ex) F01(220) -> F01(221)

        //plane type Index
        strUpgradeItemId = pInven.Index.ToString();

        int nPrice = 0;

        if (pInven.MOVLevel < nMaxLevel)
        {
            switch (pInven.MOVLevel)
            {
                case 1:
                    nPrice = (int)pFighterInfo.MLvUpGold1;
                    break;
                case 2:
                    nPrice = (int)pFighterInfo.MLvUpGold2;
                    break;
                case 3:
                    nPrice = (int)pFighterInfo.MLvUpGold3;
                    break;
                case 4:
                    nPrice = (int)pFighterInfo.MLvUpGold4;
                    break;
                case 5:
                    nPrice = (int)pFighterInfo.MLvUpGold5;
                    break;
            }

            if (nPrice <= 0)
                return;

            strUpgradePrice = nPrice.ToString();

            strUpgradeStats = "MOV";

            //money check
            if (PlayerInfomation.Instance.Money < nPrice)
            {
                GameManager.Instance.MainUI.StartSmallopupUI("Low_Gold", string.Format(StringDictionary.GetString(2909)), true);
                return;
            }

            // Named NextHP but holds the next MOV level, e.g. level 2 is sent as "3".
            int NextHP = pInven.MOVLevel + 1;
            strUpgradeStatsNextLevel = NextHP.ToString();
            // Both fighter upgrade paths send "0" as the change id.
            strUpgradeChangeId = "0";

            // Leaves a crash-report breadcrumb with the item index before the request goes out.
            CrittercismInit.SetLeaveBreadcrumb("Upgrade Planes Mov : " + strUpgradeItemId);
            OnFighterUpgrade(strUpgradePrice, strUpgradeStats, strUpgradeItemId, strUpgradeStatsNextLevel, strUpgradeChangeId);
        }
    }

    /// <summary>
    /// Tutorial entry point: sets the flag, so UpgradeHP skips the gold check and tells the server
    /// istutorial = 1.
    /// </summary>
    public void UpgradeHP_Tut()
    {
        Istutorial = true;
        UpgradeHP();
    }

    /// <summary>
    /// Buys one HP level. It follows the same steps as UpgradeMov, but the gold check is skipped in
    /// tutorial mode. Example: Money 100 and price 300 opens the popup normally, but proceeds when
    /// Istutorial is set.
    /// </summary>
    public void UpgradeHP()
    {
        if (IsUpgradeProcessing == true)
            return;

        LogManager.ShowLog("UpgradeHP()_" + CurrIndex);
        Invenitem pInven = new Invenitem();
        pInven = PlayerInfomation.Instance.Inven[CurrIndex];

        CItemFighter pFighterInfo = new CItemFighter();
        pFighterInfo = DataTable.Instance.m_mapItemFighter[CurrIndex];

        int nMaxLevel = (int)pFighterInfo.HpMaxLV;

        string strUpgradePrice = null;
        string strUpgradeStats = null; // upgrade stats : HP, MOV, TDDMG, CDG
        string strUpgradeItemId = null; // Upgrade Item Index
        string strUpgradeStatsNextLevel = null; // Inven[CurIndex]. update by hand
        string strUpgradeChangeId = null; //Change Equip Item to Other Index ex) F01(220) -> F01(221)


        //plane type Index
        strUpgradeItemId = pInven.Index.ToString();

        int nPrice = 0;

        if (pInven.HPLevel < nMaxLevel)
        {
            switch (pInven.HPLevel)
            {
                case 1:
                    nPrice = (int)pFighterInfo.HPLvUpGold1;
                    break;
                case 2:
                    nPrice = (int)pFighterInfo.HPLvUpGold2;
                    break;
                case 3:
                    nPrice = (int)pFighterInfo.HPLvUpGold3;
                    break;
                case 4:
                    nPrice = (int)pFighterInfo.HPLvUpGold4;
                    break;
                case 5:
                    nPrice = (int)pFighterInfo.HPLvUpGold5;
                    break;
            }
            if (nPrice <= 0)
                return;

            strUpgradePrice = nPrice.ToString();

            //upgrade stats is HP
            strUpgradeStats = "HP";
            // The server calls take the tutorial flag as an int, 1 or 0.
            int istutorial = Istutorial ? 1 : 0;
            //money check
            if (PlayerInfomation.Instance.Money < nPrice && istutorial == 0)
            {

                GameManager.Instance.MainUI.StartSmallopupUI("Low_Gold", string.Format(StringDictionary.GetString(2909)), true);
                return;
            }

            //HP Level is upgrade as 1. next stats();
            int NextHP = pInven.HPLevel + 1;
            strUpgradeStatsNextLevel = NextHP.ToString();
            strUpgradeChangeId = "0";
            CrittercismInit.SetLeaveBreadcrumb("Upgrade Planes HP : " + strUpgradeItemId);
            OnFighterUpgrade(strUpgradePrice, strUpgradeStats, strUpgradeItemId, strUpgradeStatsNextLevel, strUpgradeChangeId, istutorial);
            // Reached only after OnFighterUpgrade was called. The early returns above leave the
            // flag set.
            Istutorial = false;
        }
    }

    /// <summary>
    /// Buys one CDG level for a turret, with no tutorial path. A level outside 1 to 5 leaves nPrice
    /// at 0. That passes the gold check, and "0" is sent as the price.
    /// </summary>
    private void UpgradeCDG()
    {
        if (IsUpgradeProcessing == true)
            return;

        LogManager.ShowLog("UpgradeCDG()");
        Invenitem pInven = new Invenitem();
        pInven = PlayerInfomation.Instance.Inven[CurrIndex];

        CItemTurret pTurretInfo = new CItemTurret();
        pTurretInfo = DataTable.Instance.m_mapTurretData[CurrIndex];
        int nMaxLevel = (int)pTurretInfo.CDGMaxLv;

        string strUpgradePrice = null;
        string strUpgradeStats = null; // upgrade stats : HP, MOV, TDDMG, CDG
        string strUpgradeItemId = null; // Upgrade Item Index
        string strUpgradeStatsNextLevel = null; // Inven[CurIndex]. update by hand

        int nPrice = 0;

        if (pInven.CDGLevel < nMaxLevel)
        {
            switch (pInven.CDGLevel)
            {
                case 1:
                    nPrice = (int)pTurretInfo.CDGLvUpGold1;
                    break;
                case 2:
                    nPrice = (int)pTurretInfo.CDGLvUpGold2;
                    break;
                case 3:
                    nPrice = (int)pTurretInfo.CDGLvUpGold3;
                    break;
                case 4:
                    nPrice = (int)pTurretInfo.CDGLvUpGold4;
                    break;
                case 5:
                    nPrice = (int)pTurretInfo.CDGLvUpGold5;
                    break;
            }

            //money check
            if (PlayerInfomation.Instance.Money < nPrice)
            {
                GameManager.Instance.MainUI.StartSmallopupUI("Low_Gold", string.Format(StringDictionary.GetString(2909)), true);
                return;
            }
            //CDG Level is upgrade as 1. next stats();
            int NextCDG = pInven.CDGLevel + 1;

            // The item index and price strings are built only after the gold check passes. The
            // fighter paths set the index earlier.
            strUpgradeItemId = pInven.Index.ToString();

            strUpgradePrice = nPrice.ToString();

            strUpgradeStats = "CDG";
            strUpgradeStatsNextLevel = NextCDG.ToString();

            CrittercismInit.SetLeaveBreadcrumb("Upgrade Weapons Cooling : " + strUpgradeItemId);
            OnTurretUpgrade(strUpgradePrice, strUpgradeStats, strUpgradeItemId, strUpgradeStatsNextLevel);
        }
    }

    /// <summary>
    /// Tutorial entry point for turret damage, the turret counterpart of UpgradeHP_Tut.
    /// </summary>
    public void UpgradeTDM_Tut()
    {
        Istutorial = true;
        UpgradeTDM();
    }
    /// <summary>
    /// Buys one TDDMG level. It follows UpgradeCDG's steps, but tutorial mode skips the gold check
    /// and sends istutorial = 1. Like UpgradeCDG, it has no zero-price return.
    /// </summary>
    public void UpgradeTDM()
    {
        if (IsUpgradeProcessing == true)
            return;

        LogManager.ShowLog("UpgradeTDM()");
        Invenitem pInven = new Invenitem();
        pInven = PlayerInfomation.Instance.Inven[CurrIndex];

        CItemTurret pTurretInfo = new CItemTurret();
        pTurretInfo = DataTable.Instance.m_mapTurretData[CurrIndex];
        int nMaxLevel = (int)pTurretInfo.TDMaxLv;

        string strUpgradePrice = null;
        string strUpgradeStats = null; // upgrade stats : HP, MOV, TDDMG, CDG
        string strUpgradeItemId = null; // Upgrade Item Index
        string strUpgradeStatsNextLevel = null; // Inven[CurIndex]. update by hand

        int nPrice = 0;

        if (pInven.TDDMGLevel < nMaxLevel)
        {
            switch (pInven.TDDMGLevel)
            {
                case 1:
                    nPrice = (int)pTurretInfo.TDLvUpGold1;
                    break;
                case 2:
                    nPrice = (int)pTurretInfo.TDLvUpGold2;
                    break;
                case 3:
                    nPrice = (int)pTurretInfo.TDLvUpGold3;
                    break;
                case 4:
                    nPrice = (int)pTurretInfo.TDLvUpGold4;
                    break;
                case 5:
                    nPrice = (int)pTurretInfo.TDLvUpGold5;
                    break;
            }
            int istutorial = Istutorial ? 1 : 0;
            //money check
            if (PlayerInfomation.Instance.Money < nPrice && istutorial == 0)
            {

                GameManager.Instance.MainUI.StartSmallopupUI("Low_Gold", string.Format(StringDictionary.GetString(2909)), true);
                return;
            }
            int NextTDDMG = pInven.TDDMGLevel + 1;

            //TDDMGLevel
            strUpgradeStats = "TDDMG";

            strUpgradeItemId = pInven.Index.ToString();

            strUpgradePrice = nPrice.ToString();

            strUpgradeStatsNextLevel = NextTDDMG.ToString();

            CrittercismInit.SetLeaveBreadcrumb("Upgrade Weapons Damage : " + strUpgradeItemId);
            OnTurretUpgrade(strUpgradePrice, strUpgradeStats, strUpgradeItemId, strUpgradeStatsNextLevel, istutorial);
            Istutorial = false;
        }
    }

    /// <summary>
    /// Checks again that the item is owned and is a fighter, then plays a sound, logs, sets the
    /// processing flag, asks the server to upgrade and plays the 3D effect. The levels read here
    /// are still the pre-upgrade values, since nothing here changes the inventory.
    /// </summary>
    private void OnFighterUpgrade(string strUpgradePrice = null, string strUpgradeStats = null, string strUpgradeItemId = null,
                                string strUpgradeStatsNextLevel = null, string strUpgradeChangeId = null, int istutorial = 0)
    {
        //check server protocol 
        //inven[curindex] and send msg to server

        if (true == PlayerInfomation.Instance.Inven.ContainsKey(CurrIndex)
                && true == DataTable.Instance.m_mapItemFighter.ContainsKey(CurrIndex))
        {
            Invenitem pInven = new Invenitem();
            pInven = PlayerInfomation.Instance.Inven[CurrIndex];

            CItemFighter pFighterInfo = new CItemFighter();
            pFighterInfo = DataTable.Instance.m_mapItemFighter[CurrIndex];

            int nMaxHPLevel = (int)pFighterInfo.HpMaxLV;
            int nMaxMOVLevel = (int)pFighterInfo.MMaxLV;

            //Sound for Fighter Upgrade and Class Up
            if (pInven.MOVLevel + 1 >= nMaxMOVLevel && pInven.HPLevel + 1 >= nMaxHPLevel)
            {
                if (SoundManager.Instance)
                {
                    SoundManager.Instance.Play("FighterClassUp");
                }

                //Update Hangar Inven To Fighter tab fir updatting sprite.
                GameManager.Instance.MainUI.HangarFighterUI.RefreshList(false);
            }
            else
            {
                if (SoundManager.Instance)
                {
                    SoundManager.Instance.Play("FighterUpgrade");
                }
            }

            // pInven.Type is sent with the request and is logged here so the exact call arguments
            // can be seen.
            GameManager.Instance.DisplayLog("UpgradeFighter(" + strUpgradePrice + "," + strUpgradeStats + "," + strUpgradeItemId + "," + strUpgradeStatsNextLevel + "," + strUpgradeChangeId + "," + pInven.Type + " , " + istutorial + ")");

            // Set before the server call, so a click arriving during the request is already
            // blocked.
            IsUpgradeProcessing = true;
            ServerManager.Instance.UpgradeFighter(strUpgradePrice, strUpgradeStats, strUpgradeItemId, strUpgradeStatsNextLevel, strUpgradeChangeId, pInven.Type, istutorial);

            // The upgrade effect plays only when the 3D hangar view exists. The request has
            // already been sent either way.
            if (GameManager.Instance.MainUI.Main3DUI)
            {
                GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.ShowUpgradeEffect();
            }
        }
        else
        {
            // The fighter table is tested first, so when both lookups fail only the table message
            // is logged.
            if (false == DataTable.Instance.m_mapItemFighter.ContainsKey(CurrIndex))
            {
                GameManager.Instance.DisplayLog("OnFighterUpgrade() - m_mapItemFighter has No Fighter[ " + CurrIndex.ToString() + " ]");
            }
            else if (false == PlayerInfomation.Instance.Inven.ContainsKey(CurrIndex))
            {
                GameManager.Instance.DisplayLog("OnFighterUpgrade() - Player has No Fighter[ " + CurrIndex.ToString() + " ]");
            }
        }
    }

    /// <summary>
    /// Turret counterpart of OnFighterUpgrade. It always plays the same turret sound, sends
    /// UpgradeTurret with the inventory type and then picks the 3D effect from the stat string,
    /// which must be exactly "TDDMG" or "CDG".
    /// </summary>
    void OnTurretUpgrade(string strUpgradePrice = null, string strUpgradeStats = null, string strUpgradeItemId = null,
                                string strUpgradeStatsNextLevel = null, int Istutorial = 0)
    {
        LogManager.ShowLog("OnTurretUpgrade()");
        //check server protocol 
        //inven[curindex] and send msg to server
        if (true == PlayerInfomation.Instance.Inven.ContainsKey(CurrIndex)
                    && true == DataTable.Instance.m_mapTurretData.ContainsKey(CurrIndex))
        {
            Invenitem pInven = new Invenitem();
            pInven = PlayerInfomation.Instance.Inven[CurrIndex];

            CItemTurret pTurretInfo = new CItemTurret();
            pTurretInfo = DataTable.Instance.m_mapTurretData[CurrIndex];

            if (SoundManager.Instance)
            {
                SoundManager.Instance.Play("TurretUpgrade");
            }

            GameManager.Instance.DisplayLog("UpgradeTurret(" + strUpgradePrice + "," + strUpgradeStats + "," + strUpgradeItemId + "," + strUpgradeStatsNextLevel + "," + pInven.Type + ", " + Istutorial + ")");

            IsUpgradeProcessing = true;
            ServerManager.Instance.UpgradeTurret(strUpgradePrice, strUpgradeStats, strUpgradeItemId, strUpgradeStatsNextLevel, pInven.Type, Istutorial);


            // Both the effects and the bullet level update are skipped when the 3D view is absent.
            if (GameManager.Instance.MainUI.Main3DUI)
            {
                // For changing Bullet level image at PlayerBullet According to Turret Bullet image
                if (strUpgradeStats == "TDDMG")
                {
                    GameManager.Instance.MainUI.Main3DUI.TurretDisplayStage.ShowDamageUpgradeEffect();

                    //On battle Display, Update bullet 
                    //Update level of Bullet to display bullet image. 
                    if (GameManager.Instance.BulletManager != null)
                    {
                        // The inventory still holds the old level, so one is added. Example:
                        // TDDMGLevel 2 sets player bullets to level 3.
                        GameManager.Instance.BulletManager.SetPlayerBulletLevel(pInven.TDDMGLevel + 1);
                    }
                }
                else if (strUpgradeStats == "CDG")
                {
                    GameManager.Instance.MainUI.Main3DUI.TurretDisplayStage.ShowHeatGaugeUpgradeEffect();
                }
            }
        }
        else
        {
            if (false == DataTable.Instance.m_mapTurretData.ContainsKey(CurrIndex))
            {
                GameManager.Instance.DisplayLog("OnTurretUpgrade() - m_mapTurretData has No Turret[ " + CurrIndex.ToString() + " ]");
            }
            else if (false == PlayerInfomation.Instance.Inven.ContainsKey(CurrIndex))
            {
                GameManager.Instance.DisplayLog("OnTurretUpgrade() - Player has No Turret[ " + CurrIndex.ToString() + " ]");
            }
        }

    }

    /// <summary>
    /// Called once an upgrade reply has arrived. It clears the processing flag, redraws the rows
    /// from the now-updated inventory, then sends an equip request for CurrIndex. If the key is in
    /// neither table, it returns after clearing the flag and sends no equip.
    /// </summary>
    public void RefreshUpdateWindowState()
    {
        IsUpgradeProcessing = false;
        LogManager.ShowLog("HangarUpgradeWindow::RefreshUpdateWindowState()");
        if (DataTable.Instance.m_mapItemFighter.ContainsKey(CurrIndex))
        {
            SetFighterAttribute();
        }

        else if (DataTable.Instance.m_mapTurretData.ContainsKey(CurrIndex))
        {
            SetTurretAttribute();
        }
        else
            return;
        //call equip msg after recieved upgrade msg from server
        ServerManager.Instance.EquipBaseItem(CurrIndex, 0, false);

    }
}
