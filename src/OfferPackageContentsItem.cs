/*
 * Fills one row of a package's contents with an amount, a description and an icon. The icon
 * depends on strItemType. Non-numeric types use an icon name from OfferPackagePopup. Numeric item
 * indexes use the pilot card table or the item base table, and pilot cards also get a rank-colored
 * background.
 */
using UnityEngine;

public class OfferPackageContentsItem : MonoBehaviour {

	// Member Variables
	private bool bIsActivity;
	private OfferPackageContents mContentsInfo;

	// UnityEditor : Reference
	public UILabel AmountLabel;
	public UILabel ItemDescriptionLabel;
	public UISprite ContentsItemSprite;
	public UISprite ContetnsItemBgSprite;
	// Properties
	public bool IsActivity
	{
		get	{ 	return bIsActivity;	}
	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	// Procedure
	public void Show(OfferPackageContents contents)
	{
		Reset(contents);
		
		bIsActivity = true;
		gameObject.SetActive( bIsActivity );
	}

	public void Hide(bool bIsDestroy = false)
	{
		bIsActivity = false;
		gameObject.SetActive( bIsActivity );

		if( bIsDestroy == true )
		{
			// Deactivates before destroying, so IsActivity is false either way.
			DestroyImmediate( gameObject );
		}
	}

	private void Reset(OfferPackageContents contents)
	{
		bool bExistPCItemInfo = false;

		mContentsInfo = contents;
		// The n0 format adds thousands grouping, so an amount of 12000 reads "X12,000" under an
		// en-US culture.
		AmountLabel.text		= "X" + string.Format("{0:n0}", contents.nAmount );
		ItemDescriptionLabel.text = OfferPackagePopup.GetItemDescription( contents.strItemType );
		int nItemIndex = 0;
		// A failed parse leaves 0, so non-numeric types and "0" both take the icon-name branch.
		int.TryParse( contents.strItemType, out nItemIndex );
		if( nItemIndex == 0 )
		{
			string strIconName = OfferPackagePopup.GetItemSpriteNameForIcon( contents.strItemType );
			ContetnsItemBgSprite.gameObject.SetActive(false);
			ContentsItemSprite.spriteName = strIconName;
		}
		else
		{
			bExistPCItemInfo = DataTable.Instance.m_mapItemPilotCardData.ContainsKey (nItemIndex);
			// The background sprite is shown only for pilot cards.
			ContetnsItemBgSprite.gameObject.SetActive(bExistPCItemInfo); // PilotCard면 true하고, 그외엔 false
			if (!bExistPCItemInfo) //PilotCard가 아니면
			{
				ContentsItemSprite.spriteName = DataTable.Instance.m_mapItemBase[nItemIndex].Sresource;
			}
			else //PilotCard면
			{
				ContentsItemSprite.spriteName = DataTable.Instance.m_mapItemPilotCardData [nItemIndex].FaceslotResource;

				//BG Texture 달기
				PilotCardItemInfo pilotCardItemInfo = null;
				// The background color is set only when the conversion yields card info; otherwise
				// it keeps its previous color.
				PilotCard.ConvertForPilotCard (nItemIndex, out pilotCardItemInfo);
				if (pilotCardItemInfo != null)
				{
					ContetnsItemBgSprite.color = PilotCard.GetBackgroundColor (pilotCardItemInfo.PcardRank);
				}
			}
		}

	}
}
