using UnityEngine;

public class BoxExplainItem : MonoBehaviour {
	/// <summary>
	/// 名称
	/// </summary>
	public UILabel name;
	/// <summary>
	/// 描述
	/// </summary>
	public UILabel explain;
	/// <summary>
	/// 图标
	/// </summary>
	public UIIcon icon;

	// 品质背景相关
	public UISprite CurBgSprite;

	
	/// <summary>
	/// The icon path is built by prefixing the configured prop icon folder to the entry's icon
	/// name.
	/// </summary>
	public void SetItem(BoxExplainInfo box)
	{
		name.text = box.name;
		explain.text = box.describe;
		icon.SetIcon( Config.PropIconPath + box.icon );

		// 设置品质
		CurBgSprite.spriteName = Config.GetQualityForSpriteName(box.quality);
	}
}
