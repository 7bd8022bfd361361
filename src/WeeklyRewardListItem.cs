/*
 * Fills one row of the weekly reward list; each row holds two reward slots, and SetItem writes
 * either the first or the second.
 */
using UnityEngine;

public class WeeklyRewardListItem : MonoBehaviour {

    public GameObject firstRewardItemObject;
    public UISprite firstRewardItemImage;
    public UILabel firstRankLabel;
    public UILabel firstRewardAmountLabel;

    public GameObject SecondRewardItemObject;
    public UISprite SecondRewardItemImage;
    public UILabel SecondRankLabel;
    public UILabel SecondRewardAmountLabel;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// A null or empty resource hides that slot's object, but its sprite and labels are still
    /// written, and nothing here turns a hidden slot back on. Rank 0 gets the participation text
    /// instead of a rank number. The amount uses the n0 format, so 12345 becomes x12,345 under a
    /// culture that groups digits with commas.
    /// </summary>
    public void SetItem(bool Isfirstitem, string RewardItemResource, int Rank , int nAmount)
    {
       
        if (Isfirstitem)
        {
            if (RewardItemResource == null || RewardItemResource == string.Empty)
            {
                if (firstRewardItemObject)
                    firstRewardItemObject.gameObject.SetActive(false);
            }
            if (firstRewardItemImage)
                firstRewardItemImage.spriteName = RewardItemResource;
            if (firstRankLabel)
            {
                string rankstring = string.Empty;
                if(Rank == 0)
                {
                    rankstring = "참가상";
                }
                else
                {
                    rankstring = Rank.ToString()+"등 보상";
                }
                firstRankLabel.text = rankstring;
            }
            if (firstRewardAmountLabel)
                firstRewardAmountLabel.text = "x" + string.Format("{0:n0}", nAmount); 
        }
        else
        {
            // Same steps as for the first slot, applied to the second slot's widgets.
            if (RewardItemResource == null || RewardItemResource == string.Empty)
            {
                if (SecondRewardItemObject)
                    SecondRewardItemObject.gameObject.SetActive(false);
            }

            if (SecondRewardItemImage)
                SecondRewardItemImage.spriteName = RewardItemResource;
            if (SecondRankLabel)
            {
                string rankstring = string.Empty;
                if (Rank == 0)
                {
                    rankstring = "참가상";
                }
                else
                {
                    rankstring = Rank.ToString() + "등 보상";
                }
                SecondRankLabel.text = rankstring;
            }
            if (SecondRewardAmountLabel)
                SecondRewardAmountLabel.text = "x" + string.Format("{0:n0}", nAmount);

        }
    }
}
