/*
 * Builds a scrollable list of mission-stage map entries from the data table and marks each entry
 * with an activation value received as text. Show activates the object, points child anchors at
 * the main UI camera and asks the server for map progress. SetMapInfo parses a "group:value" list
 * into m_dicMapInfo and raises a flag, and Update starts the list-building coroutine on the next
 * frame. Hide deactivates the object, destroys the built entries and empties the parsed info, so
 * the next SetMapInfo starts from nothing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class MissionStageMapUI : MonoBehaviour
{
    public UIPanel Panel;
    public UIGrid Grid;
    public UIScrollBar ScrollBar;

    private bool m_bGameObjectActivity = false;

    private Dictionary<int, int> m_dicMapInfo = new Dictionary<int, int>();
    private bool m_bSetMapInfo = false;

    void Start()
    {
    }

    void Update()
    {
        // The thumb size is forced back to 0.1 every frame, so it stays fixed however long the
        // list grows.
        if (ScrollBar && ScrollBar.barSize != 0.1f)
            ScrollBar.barSize = 0.1f;

        //서버에서 맵정보오면 표시
        if (m_bSetMapInfo)
        {
            StartCoroutine(AddListItem());
            // Clearing the flag right after starting the coroutine builds the list once per
            // SetMapInfo call.
            m_bSetMapInfo = false;
        }
    }

    public void Show()
    {
        m_bGameObjectActivity = true;
        gameObject.SetActive(m_bGameObjectActivity);

        if (GameManager.Instance.MainUI)
        {
            UIAnchor[] anchors = gameObject.GetComponentsInChildren<UIAnchor>();
            foreach( UIAnchor anchor in anchors )
            {
                anchor.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
            }
        }

        ServerManager.Instance.MissionStageMapProgress();
    }

    public void Hide()
    {
        m_bGameObjectActivity = false;
        gameObject.SetActive(m_bGameObjectActivity);
        ClearListItem();
    }

    public void SetMapInfo( string strMapInfo )
    {
        // Null or empty input leaves both the stored info and the flag untouched, so no list is
        // built.
        if( strMapInfo == string.Empty || strMapInfo == null )
            return;

        // For example "1:1,2:0" yields "1:1" and "2:0"; an entry that does not split into exactly
        // two parts is skipped.
        string[] strInfo = Parse(strMapInfo, ',');
        for( int i = 0; i < strInfo.Length; i++ )
        {
            string[] strTmp = Parse(strInfo[i], ':');
            if( strTmp.Length == 2 )
            {
                // int.Parse throws on non-numeric text and Add throws on a group already present,
                // so each group must appear once between ClearListItem calls.
                m_dicMapInfo.Add( int.Parse(strTmp[0]), int.Parse(strTmp[1]) );
            }
        }

        m_bSetMapInfo = true;
    }

    IEnumerator AddListItem()
    {
        // Static widgets are switched off while entries are added so the panel picks up the new
        // widgets; the earlier setting is restored after the loop.
        bool bWidgetsAreStatic = Panel.widgetsAreStatic;
		Panel.widgetsAreStatic = false;

        Vector3 kUnitScale = new Vector3(1, 1, 1);

        Dictionary<int, MissionStageMapData> dicMapData = DataTable.Instance.m_dicMissionStageMapData;
        foreach( KeyValuePair<int, MissionStageMapData> data in dicMapData )
        {
            MissionStageMapData kMapData = data.Value;

            //리소스 로드
            UnityEngine.Object kResource = Resources.Load("MissionStageMap");

            //인스턴스 생성
            GameObject kItem = (GameObject)Instantiate(kResource,Vector3.zero,Quaternion.identity);
            kItem.transform.parent = Grid.gameObject.transform;
            kItem.transform.localScale = kUnitScale;
            kItem.transform.localPosition = Vector3.zero;

            MissionStageMap kScript = kItem.GetComponent<MissionStageMap>();
            if( kScript )
            {
                int iActivated = 0;

                // Groups absent from the server info get activation 0.
                if( m_dicMapInfo.ContainsKey( kMapData.iMapGroup ) )
                {
                    iActivated = m_dicMapInfo[kMapData.iMapGroup];
                }

                kScript.SetMap( kMapData, iActivated );
            }

        	Grid.Reposition();
        	Panel.Refresh();
		
	        // Yielding after each entry creates one entry per frame.
	        yield return null;
        }

		Panel.widgetsAreStatic = bWidgetsAreStatic;
    }

    public void ClearListItem()
    {
        // The count is read once and children are fetched by index; Unity defers destruction to
        // the end of the frame, so the indices stay valid during the loop.
        int iItemCnt = Grid.gameObject.transform.childCount;
        for (int i = 0; i < iItemCnt; i++)
        {
            Transform obj = Grid.gameObject.transform.GetChild(i);

            if (null != obj)
            {
                DestroyObject(obj.gameObject);
            }
        }

        m_dicMapInfo.Clear();
    }

    void PushCancelButton()
    {
        if (SoundManager.Instance)
            SoundManager.Instance.Play("LobbyBGM");
        Hide();
    }

    void PlayIntoAni()
    {
        GameManager.Instance.MainUI.StartIntoAnim();
    }

    string[] Parse(string strData, char cDelimiter)
    {
        char[] delimiterChar = { cDelimiter };
        // RemoveEmptyEntries drops blanks from trailing or doubled delimiters, so "1:1," gives a
        // single entry.
        return strData.Split(delimiterChar, StringSplitOptions.RemoveEmptyEntries);
    }
}
