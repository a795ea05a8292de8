/*
 * Fills the quest log window from the player's quest progress and shows the details of one quest
 * when a list item is clicked. On enable it subscribes to the quest item click event and takes the
 * player from PlayerManager the first time. It reads the progress list from the player's
 * QuestProgressManager and builds questTodoList from the catalogue quests that have a progress
 * entry. It then fills the grid items in order. onNpcDialogLoadQuestInfo switches to the detail
 * group and writes the quest's title, description, progress and rewards.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestLogManager : MonoBehaviour
{
	public GameObject groupQuestDetails;
	public GameObject groupQuestListing;
	public Transform gridRoot;

	public UILabel lblTitle;
	public UILabel lblDescription;
	public UILabel lblQuestRequirements;
	public UILabel lblQuestRewards;

	QuestProgressManager qpm;
	List<QuestProgressVO> questProgressList;
	List<QuestVO> questTodoList;

	GameObject playerGO;

	void OnEnable ()
	{
		Messenger.AddListener<int> (SevenConstants.eventQuestItemClick, new Callback<int> (onNpcDialogLoadQuestInfo));

		if (playerGO == null) {
			playerGO = PlayerManager.use.mPlayer;
			onQuestLogWindowOpen ();
		} else {
			onQuestLogWindowOpen ();
		}
	}

	void onQuestLogWindowOpen ()
	{
		qpm = playerGO.GetComponent<QuestProgressManager> ();
		questProgressList = qpm.qpc.questProgress;
		getQuestListForPlayer ();
		int count = 0;


		// With no progress entries the two groups keep whatever visibility they had before.
		if (questProgressList.Count > 0) {
			groupQuestListing.SetActive (true);
			groupQuestDetails.SetActive (false);
		}

		// Each grid child takes the next progress entry. Claimed entries hide their item, and
		// children left over after the last entry are hidden. Example: 3 entries with the second
		// claimed and 5 children gives children 0 and 2 shown and 1, 3 and 4 hidden.
		for (int i = 0; i < gridRoot.childCount; i++) {

			GameObject itemGO = gridRoot.GetChild (i).gameObject;

			if (count < questProgressList.Count) {
				QuestProgressVO qpvo = questProgressList [count];
				if (!qpvo.isClaimedReward) {
					QuestVO qVo = getQuestDataById (qpvo.quest_id);
					// If the quest id is not in questTodoList, the item keeps its earlier active
					// state and text.
					if (qVo != null) {
						itemGO.gameObject.SetActive (true);
						UIQuestListItem uiPanel = itemGO.transform.GetComponent<UIQuestListItem> ();
						uiPanel.uiQuestId = qpvo.quest_id;
						Transform lblTitle = itemGO.transform.Find ("labelQuestTitle");
						Transform spriteIcon = itemGO.transform.Find ("spriteQuestIcon");
						Transform objIscompleted = itemGO.transform.Find ("labelCompleted");
						if (qpvo.is_completed) {
							objIscompleted.gameObject.SetActive (true);
						} else {
							objIscompleted.gameObject.SetActive (false);
						}

						UILabel lblTitleComponent = lblTitle.GetComponent<UILabel> ();
						UISprite spriteIconComponent = spriteIcon.GetComponent<UISprite> ();

						lblTitleComponent.text = qVo.name;

					}
				} else {
					itemGO.gameObject.SetActive (false);
				}
				count++;
			} else {
				itemGO.gameObject.SetActive (false);
			}
		}

	}

	/// <summary>
	/// Linear search of questTodoList that returns the first quest with this id, or null if none
	/// matches.
	/// </summary>
	QuestVO getQuestDataById (int id)
	{
		if (questTodoList.Count > 0) {
			for (int i = 0; i < questTodoList.Count; i++) {
				QuestVO qVO = questTodoList [i];
				if (qVO.id == id) {
					return qVO;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Uses a new QuestContainer as the full quest catalogue and keeps the catalogue's order. A
	/// quest is added once for each progress entry with its id, so duplicate ids add it twice. An
	/// empty progress list leaves questTodoList empty.
	/// </summary>
	void getQuestListForPlayer ()
	{
		QuestContainer qContainer = new QuestContainer ();
		questTodoList = new List<QuestVO> ();

		if (questProgressList.Count > 0) {
			for (int i = 0; i < qContainer.quest_list.Count; i++) {

				QuestVO qvo = qContainer.quest_list [i];
				for (int j = 0; j < questProgressList.Count; j++) {

					QuestProgressVO qpvo = questProgressList [j];

					if (qvo.id == qpvo.quest_id) {
						questTodoList.Add (qvo);
					}

				}


			}
		}



	}


	public void onNpcDialogLoadQuestInfo (int questId)
	{

		QuestVO qVO = getQuestDataById (questId);

		if (qVO != null) {

			groupQuestListing.SetActive (false);
			groupQuestDetails.SetActive (true);

			// Stays 0 if no progress entry matches the quest id.
			int reqProg = 0;
			for (int i = 0; i < questProgressList.Count; i++) {

				QuestProgressVO qpvo = questProgressList [i];
				if (qpvo.quest_id == questId) {

					reqProg = qpvo.collected_qty;
					break;
				}
			}

			lblTitle.text = qVO.name;
			lblDescription.text = qVO.description;
			// Example: prefix "Collect", 2 collected and req_qty 5 gives "Collect 2/5".
			lblQuestRequirements.text = qVO.questReqPrefix + " " + reqProg  + "/" + qVO.req_qty;

			string rewardsString = "Reward(s): ";
			for (int i = 0; i < qVO.rewards_list.Count; i++) {
				// Item types 9998 and 9999 both render as EXP, for example qty 50 gives "50 EXP ".
				// Type 9997 is looked up as equipment and skipped if it is not found, and any
				// other type adds nothing.
				switch (qVO.rewards_list [i].item_type) {
				case 9998:
					rewardsString += qVO.rewards_list [i].qty + " EXP ";
					break;

				case 9999:
					rewardsString += qVO.rewards_list [i].qty + " EXP ";
					break;

				case 9997:
					Equipment eq = ItemManager.instance.getEquipmentByItemId (qVO.rewards_list [i].item_id);
					if (eq != null) {
						rewardsString += qVO.rewards_list [i].qty + " " + eq.name + " ";
					}
					break;

				}
			}

			lblQuestRewards.text = rewardsString;

		}



	}

	void OnDisable ()
	{
		Messenger.RemoveListener<int> (SevenConstants.eventQuestItemClick, new Callback<int> (onNpcDialogLoadQuestInfo));
	}
}
