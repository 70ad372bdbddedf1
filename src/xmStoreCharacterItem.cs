/*
 * Store entry for one character, chosen by the id set on the component. Awake fills in the name
 * and description from local arrays. Every 0.2 seconds the component reads
 * xmGameData.rolesPlayerHave to switch between the locked, owned and in-use displays.
 */
using UnityEngine;

public class xmStoreCharacterItem : MonoBehaviour {
    public int id;

    public dfLabel ItemName;
    public dfLabel ItemInfor;
    public dfLabel ItemStateLabel;
    public dfLabel ButtonStateLabel;

    public dfSprite ItemBg;
    public dfSprite LockBg;
    public dfSprite CharacterIcon;

    /// <summary>
    /// These arrays are indexed together by id, and index 0 holds blank entries, so characters use
    /// ids 1 to 5.
    /// </summary>
    private string[] itemNames = {"","麦咭","天天","亮长今","石头","老郭"};
    private string[] itemPrice = { "0", "", "888", "188", "888", "188" };
    private string[] itemPriceUnit = { "0", "", "金币", "宝石", "金币", "宝石" };
    private string[] itemInfor = { "", "疯狂的麦咭", "不容易被敌人发现", "和科学家是好朋友", "移动速度增加20%", "不会掉进淤泥" };

    private string danwei = "";

    private float time;
    private float gapTime = 0.2f;

	void Awake () {
        ItemName.Text = itemNames[id];
        ItemInfor.Text = itemInfor[id];

        UpdateContent();
        time = Time.time;

	}

    /// <summary>
    /// State 0 shows the price, the unlock button and the lock overlay on a dimmed background.
    /// States 5 and 7 hide the lock and differ only in the button label. Any other value leaves the
    /// display unchanged.
    /// </summary>
    void UpdateContent()
    {
        if (xmGameData.rolesPlayerHave[id] == 0)
        {
            ItemStateLabel.Text = itemPrice[id] + itemPriceUnit[id];
            ButtonStateLabel.Text = "解锁";
            LockBg.IsVisible = true;
            ItemBg.Color = new Color(0.9f,0.9f,0.9f,1);
        }
        else if (xmGameData.rolesPlayerHave[id] == 5)
        {
            ItemStateLabel.Text = "已解锁";
            ButtonStateLabel.Text = "使用";
            ItemBg.Color = Color.white;
            LockBg.IsVisible = false;
        }
        else if (xmGameData.rolesPlayerHave[id] == 7)
        {
            ItemStateLabel.Text = "已解锁";
            ButtonStateLabel.Text = "使用中";
            ItemBg.Color = Color.white;
            LockBg.IsVisible = false;
        }
    }
	
	/// <summary>
	/// Polls instead of waiting for a notice, so purchases made elsewhere show up within about 0.2
	/// seconds.
	/// </summary>
	void Update () {
        if (Time.time > time + gapTime)
        {
            time = Time.time;
            UpdateContent();
        }
	}
}
