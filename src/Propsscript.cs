/*
 * Shows the stock of one prop bubble on its own UILabel, choosing the prop by object name
 * (Image_clour or Image_clean). Start copies the saved count into CommonDataBubble before the
 * first display. ChangeTextnum can be called later to refresh the label from that shared count.
 */
using UnityEngine;
using MadLevelManager;

public class Propsscript : MonoBehaviour {

	private UILabel countLabel;
	// Use this for initialization
	void Start () {	
		countLabel = this.gameObject.GetComponent<UILabel>();
		if(this.gameObject.name == "Image_clour")
		{
			CommonDataBubble.current_clourbull_num = Singleton<GameDataManager>.Instance.getNumClourBull ();
		}
		else if(this.gameObject.name == "Image_clean")
		{
			CommonDataBubble.current_cleanbull_num = Singleton<GameDataManager>.Instance.getNumCleanBull ();
		}
 		ChangeTextnum ();
	}
	public void  ChangeTextnum()
	{
		// Negative counts are written back as 0 in shared state, so neither label shows a minus
		// value.
		if (CommonDataBubble.current_clourbull_num < 0) {
			CommonDataBubble.current_clourbull_num = 0;
		}
		if (CommonDataBubble.current_cleanbull_num < 0) {
			CommonDataBubble.current_cleanbull_num = 0;
		}
		if(this.gameObject.name == "Image_clour")
		{
			countLabel.text = CommonDataBubble.current_clourbull_num.ToString() ;
		}
		else if(this.gameObject.name == "Image_clean")
		{
			countLabel.text = CommonDataBubble.current_cleanbull_num.ToString() ;
		}
	}
}
