/*
 * Sets up the start panel shown before a level. Training levels in chapter 0 use the local
 * training dictionaries. Other levels use the title, text and sprite tables in xmGameData, keyed
 * by the selected level number. A level with no title skips the panel: time resumes, gameplay is
 * turned on and the start button is clicked in code.
 */
using UnityEngine;
using System.Collections.Generic;

public class xmStartTabPanel : MonoBehaviour {
    public dfSprite startSprite;
    public dfLabel startLabel;
    public dfLabel startTitleName;
    public dfLabel startTitleBigName;
    public dfButton startTabBtn;

    private Dictionary<int, string> trainingSprites;
    private Dictionary<int, Vector2> trainingSpritesSize;

    /// <summary>
    /// Sprite sizes keyed by level number. Every level that has a title in xmGameData.titleByLevel
    /// needs an entry here, because InitNewTitle indexes this dictionary directly.
    /// </summary>
    private Dictionary<int, Vector2> startTabSpriteSize = new Dictionary<int, Vector2>
    {
        {1, new Vector2(120, 118)},
        {3, new Vector2(210, 118)},
        {5, new Vector2(144, 118)},
        {7, new Vector2(228, 118)},
        {8, new Vector2(270, 118)},
        {9, new Vector2(231, 118)},
        {13, new Vector2( 279, 118)},
        {15, new Vector2(162, 118)},
        {18, new Vector2(122, 118)},
        {21, new Vector2(271, 118)},
        {37, new Vector2(122, 118)},
        {42, new Vector2(244, 118)},
        {44, new Vector2(225, 118)},
        {51, new Vector2(290, 118)},
        {54, new Vector2(226, 118)},
        {73, new Vector2(186, 118)},
        {77, new Vector2(225, 118)},
        {80, new Vector2(186, 118)},
        {84, new Vector2(178, 118)},
        {86, new Vector2(199, 118)}
    };

	/// <summary>
	/// Static, so its value is shared by all panels and survives scene loads. Values 1 to 3 select
	/// the training entries.
	/// </summary>
	public static int trainingNum = 1;
    
	void Start () {
 
        trainingSprites = new Dictionary<int, string> { 
			{1,"Crazy McKee (1)"},
			{2,"Crazy McKee (6)"},
			{3,"Transfiguration Tips"},
		};

		trainingSpritesSize = new Dictionary<int, Vector2> {
			{1, new Vector2(142,137)},
			{2, new Vector2(228,118)},
			{3, new Vector2(253,118)},
		};

		// Both conditions must hold for training. In chapter 0, once trainingNum exceeds 3, the
		// level falls through to the title lookup.
		if(xmGameData.selectChapterNum==0 && trainingNum<=3){
			Debug.Log ("In training Level" + trainingNum);
			InitTrainingTitle (trainingNum);
		}
		else if (xmGameData.titleByLevel.ContainsKey (xmGameData.selectLevelNum)) {
			InitNewTitle(xmGameData.selectLevelNum);
		} else {
            Time.timeScale = 1;
            CritterEscape.GameplayActive = true;
			startTabBtn.DoClick ();
		}
        
	}

	/// <summary>
	/// The id must be a key in both training dictionaries and in xmGameData.trainingStartTitle, so
	/// only 1, 2 or 3 works.
	/// </summary>
	private void InitTrainingTitle(int id){
		startTitleBigName.Text = "提示";
		startTitleName.Text = "新手训练-"+id; //小关卡标题
		startLabel.Text = xmGameData.trainingStartTitle[id];
		startSprite.Size = trainingSpritesSize[id];
		startSprite.SpriteName = trainingSprites [id];
	}

	private void InitNewTitle(int key)
	{
		startSprite.Size = startTabSpriteSize[key];
		string title = xmGameData.titleByLevel [key];
        
		// The title must contain a dash, which is split at its first occurrence. For example,
		// "A-B-C" gives the big name "A" and the small name "B-C".
		int dashIndex = title.IndexOf ("-");
        
		startTitleBigName.Text = title.Substring (0, dashIndex);
        startTitleName.Text = title.Substring (dashIndex+ 1); 
		// The only caller passes selectLevelNum as the key, so these lookups use the same level.
		startLabel.Text =  xmGameData.titleInforByLevel [xmGameData.selectLevelNum]; 
		startSprite.SpriteName= xmGameData.titleSpriteByLevel [xmGameData.selectLevelNum];
	}
}
