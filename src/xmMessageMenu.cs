/*
 * Fills a dialog's title and content labels for gift-code and sign-up results. GotGift also adds
 * 1000 to the string-held coin count, gives five each of items 1 and 2, and saves.
 */
using UnityEngine;

public class xmMessageMenu : MonoBehaviour {

	public dfLabel titleLabel;
	public dfLabel contentLabel;
	
	public static xmMessageMenu instance;
	
	public string code = string.Empty;
	void Awake(){
		if(instance == null){
			instance = this;
		}
	}
	
	public void GotGift(){
		titleLabel.Text = "恭喜,激活成功！";
		contentLabel.Text = "你将获得1000金币              5个加速道具,5 个隐身道具";
		xmGameData.currentCoins = (int.Parse(xmGameData.currentCoins) + 1000).ToString();
		xmGameData.gameItem1Num += 5;
		xmGameData.gameItem2Num += 5;
		xmGameData.SaveLevelData();
		
	}
	public void Error(){
		titleLabel.Text = "激活码错误！";
		contentLabel.Text = "激活码不存在或已被使用";
	
	}
	
	/// <summary>
	/// Keeps the id in code. "00" reports success, "05" and "06" get their own messages, and every
	/// other id gets a generic failure text.
	/// </summary>
	public void SignUpError(string id){
		code = id;
		if("00" == id){
			titleLabel.Text = "提示";
			contentLabel.Text = "报名成功";	
		}else if("03" == id){
			titleLabel.Text = "提示";
			contentLabel.Text = "抱歉,报名失败！";	
		}else if("04" == id){
			titleLabel.Text = "提示";
			contentLabel.Text = "抱歉,报名失败！";	
		}else if("05" == id){
			titleLabel.Text = "提示";
			contentLabel.Text = "无法连接网络！";	
		}else if("06" == id){
			titleLabel.Text = "提示";
			contentLabel.Text = "输入正确的手机号才能报名哦～";
		}else{
			titleLabel.Text = "提示";
			contentLabel.Text = "抱歉,报名失败！";	
		}
	}
}
