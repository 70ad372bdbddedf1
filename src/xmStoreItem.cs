/*
 * Fills a store entry for one item on Awake. The name, sell count and currency come from local
 * arrays, and the price comes from xmGameData.storeItemsPrice, all indexed by id.
 */
using UnityEngine;

public class xmStoreItem : MonoBehaviour {
    public int id;

    public dfLabel ItemName;
    public dfLabel ItemSellNum;
    public dfLabel ItemStateLabel;
    public dfLabel ButtonStateLabel;

    /// <summary>
    /// These parallel arrays hold blank entries at index 0, so items use ids 1 to 4. For example,
    /// id 1 shows "x5" and its price followed by its unit.
    /// </summary>
    private string[] units = { "", "金币", "金币", "宝石", "宝石" };
    private string[] itemNames = { "", "加速", "隐身", "糖果","超人"};
    private string[] itemSellNums = { "0", "5", "5","3","2" };
	

	void Awake () {
        ItemName.Text = itemNames[id];
        ItemSellNum.Text = "x"+itemSellNums[id];
        ItemStateLabel.Text = xmGameData.storeItemsPrice[id].ToString() + units[id];
        ButtonStateLabel.Text = "购买";
	}
}
