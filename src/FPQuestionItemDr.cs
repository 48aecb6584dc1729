/*
 * Displays one feedback entry made of a text label and an icon. The icon shows a question sprite
 * or a reply sprite, depending on feedType at the moment content is assigned.
 */
using UnityEngine;

public class FPQuestionItemDr : MonoBehaviour {

	public enum FeedType
	{
		Ask,
		Ansewer,
		none,
	}
	
	public UISysFontLabel ContentLabel;
	public UISprite Icon;
	
	private string _content;
	public float MaxHeight
	{
		get;set;
	}

	public FeedType feedType
	{
		get;set;
	}
	
	public string content{
		get{return _content;}
		set{
			_content = value;
			ContentLabel.Text = _content;
			// feedType must be set before content, because the icon is only chosen here. With
			// none, the icon is left as it was.
			if(feedType == FeedType.Ask)
			{
				changeSprite(Icon,Icon.atlas,"fPanel_support_problem");
			}
			else if(feedType == FeedType.Ansewer)
			{
				changeSprite(Icon,Icon.atlas,"fPanel_support_reply");
			}
			else
			{
			}
		}
	}

	private void UpDate()
	{
		// Copies the label's vertical scale, not a measured text height, into MaxHeight.
		MaxHeight = ContentLabel.transform.localScale.y;
	}

	public void changeSprite(UISprite spr,UIAtlas atlas,string spriteName)
	{
		spr.atlas = atlas;
		spr.spriteName = spriteName;
		spr.MakePixelPerfect();
	}
}
