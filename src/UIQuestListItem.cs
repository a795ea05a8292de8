/*
 * Broadcasts its uiQuestId on the quest item click event when clicked. QuestLogManager sets that
 * id and listens for the event.
 */
using UnityEngine;

public class UIQuestListItem : MonoBehaviour
{

	public int uiQuestId = -1;

	void Awake ()
	{
		UILabel lblTitle = this.transform.GetComponentInChildren<UILabel> ();
		UISprite spriteIcon = this.transform.GetComponentInChildren<UISprite> ();
	}
	
	public void onItemClick ()
	{
		Messenger.Broadcast<int> (SevenConstants.eventQuestItemClick, uiQuestId);

	}
}
