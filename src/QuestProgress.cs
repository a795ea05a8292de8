/*
 * QuestProgressManager loads the player's quest progress from an encrypted XML file under the
 * persistent data path into qpc. It then changes that progress when Messenger events report a
 * quest added or completed. Start loads the progress, builds questTodoList from the quest
 * catalogue limited to unfinished entries, and then broadcasts the player's stats for NPC setup.
 * QuestProgressContainer is the XML-serialized list of QuestProgressVO entries, with helpers to
 * write it to a file or text and to read it back from a file, a parsed XmlDocument or a string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using Newtonsoft.Json;
using System.Text;
using SevenSecurityUtil;

public class QuestProgressManager : MonoBehaviour
{

	string PATH_FOR_SAVE;

	//Contains the progress of the player for quests
	//It just contains ID and completion flag
	//It does not contain any info about expiration
	public QuestProgressContainer qpc;

	//After login or after any logic that updates quests to do, refresh this to update the look ups
	public List<QuestVO> questTodoList;

	string strOutput;

	void Start ()
	{
		// PATH_FOR_SAVE is set only here, so loading and saving depend on Start having run first.
		PATH_FOR_SAVE = Application.persistentDataPath;

		LoadQuestProgress ();
		GetToCompleteQuests ();

		Messenger.Broadcast<SevenPlayerStats> (SevenConstants.eventInitNPC, PlayerManager.use.mSevenPlayer.playerStats); 

	}

	void LoadQuestProgress ()
	{
		//Load player quest data


		XmlDocument doc = QuestProgressContainer.LoadXML (Path.Combine (PATH_FOR_SAVE, "_qpp11alskdjfSA39_2.dat"));

		// A missing file gives an empty container, so a first run starts with no quests.
		if (doc == null) {
			qpc = new QuestProgressContainer ();

			if (SevenDebug.DEBUG) {
				Debug.Log ("No data exists yet for quest progress xml.");
			}

		} else {
			// The root element's text is decrypted and put back as its inner XML, which turns the
			// document into a plain serialized container that LoadFromText can parse through
			// OuterXml.
			XmlElement le = doc.DocumentElement;
			string str = SevenSecurityUtil.CommonUtils.Decrypt (le.InnerText);
			le.RemoveAll ();
			le.InnerXml = str;


			qpc = QuestProgressContainer.LoadFromText (doc.OuterXml);

		strOutput = string.Empty;
		strOutput += "Reading quest progress data.\n";
		foreach (QuestProgressVO qpvo in qpc.questProgress) {
			strOutput += "ID: " + qpvo.quest_id + " : " + qpvo.is_completed + "\n";	
		}
		if (SevenDebug.DEBUG) {
			Debug.Log (strOutput);
		}
		}
	}
	
	public void SaveQuestProgress ()
	{
		// Writing is handed to CommonUtils along with the current save slot from PlayerManager.
		CommonUtils.SaveQuestProgress (qpc, PATH_FOR_SAVE, PlayerManager.use.saveSlot);
	}

	void OnEnable ()
	{
		Messenger.AddListener<QuestVO> (SevenConstants.eventQuestAddToQuestLog, new Callback<QuestVO> (onAddToQuestProgress));
		Messenger.AddListener<QuestVO> (SevenConstants.eventQuestComplete, new Callback<QuestVO> (onQuestComplete));


	}

	void OnDisable ()
	{
		Messenger.RemoveListener<QuestVO> (SevenConstants.eventQuestAddToQuestLog, new Callback<QuestVO> (onAddToQuestProgress));
		Messenger.RemoveListener<QuestVO> (SevenConstants.eventQuestComplete, new Callback<QuestVO> (onQuestComplete));
	}

	void onAddToQuestProgress (QuestVO data)
	{
		if (data != null) {
			// An id already in the list is not added again. A new entry copies req_qty and starts
			// with 0 collected.
			if (!checkIfQuestIsInArray (data.id)) {
					
				if (SevenDebug.DEBUG) {
					Debug.Log ("Adding new quest.?");
				}

				QuestProgressVO qpvo = new QuestProgressVO ();
				qpvo.quest_id = data.id;
				qpvo.is_completed = false;
				qpvo.req_qty = data.req_qty;
				qpvo.collected_qty = 0;
				qpc.questProgress.Add (qpvo);


			}

			if (SevenDebug.DEBUG) {
				Debug.Log ("Added quest? " + qpc.questProgress.Count);
			}
			// Runs for every non-null quest, including one already present, so each add event
			// writes the file.
			if (qpc.questProgress.Count > 0) {

				SaveQuestProgress ();

			}




		}
		
	}

	bool checkIfQuestIsInArray (int id)
	{
		for (int i = 0; i < qpc.questProgress.Count; i++) {

			QuestProgressVO data = qpc.questProgress [i];

			if (data.quest_id == id) {
				return true;
			}

		}
		return false;
	}

	//For Quest Log (Available quests)
	void GetToCompleteQuests ()
	{
		// A new QuestContainer serves as the catalogue. A quest is kept once for each unfinished
		// progress entry with its id, in catalogue order.
		QuestContainer qContainer = new QuestContainer ();
		List<QuestProgressVO> qpList = qpc.questProgress;
		questTodoList = new List<QuestVO> ();

		if (qpList.Count > 0) {

			for (int i = 0; i < qContainer.quest_list.Count; i++) {
				QuestVO qvo = qContainer.quest_list [i];

				for (int j = 0; j < qpList.Count; j++) {

					QuestProgressVO qpvo = qpList [j];

					if (qvo.id == qpvo.quest_id && !qpvo.is_completed) {
						questTodoList.Add (qvo);
					}
				}
			}


		}
		
	}
	
	/// <summary>
	/// Marks the first entry with this id as claimed and passes the quest's rewards to
	/// WarriorScript. is_completed is left as it is, and unknown ids change nothing.
	/// </summary>
	void onQuestComplete (QuestVO questData)
	{
		for (int i = 0; i < qpc.questProgress.Count; i++) {
			if (questData.id == qpc.questProgress [i].quest_id) {
				qpc.questProgress [i].isClaimedReward = true;

				//Load and Give rewards
				WarriorScript ws = this.transform.GetComponent<WarriorScript> ();
				ws.getQuestReward (questData.rewards_list);

				break;
			}
		}
	}
	
}

public class QuestProgressContainer
{
	[XmlArrayAttribute ("QuestProgressVO"),XmlArrayItemAttribute ("QuestProgressVO")]
	public List<QuestProgressVO> questProgress = new List<QuestProgressVO> ();
	
	public void Save (string path)
	{
		var serializer = new XmlSerializer (typeof(QuestProgressContainer));
		// FileMode.Create replaces any existing file at the path.
		using (var stream = new FileStream (path, FileMode.Create)) {
			serializer.Serialize (stream, this);
		}
	}

	public string SaveToText ()
	{

		var serializer = new XmlSerializer (typeof(QuestProgressContainer));
		MemoryStream stream = new MemoryStream ();
		serializer.Serialize (stream, this);
		return Encoding.ASCII.GetString (stream.ToArray ());
	}
	
	/// <summary>
	/// Returns null when the file is missing. The file is deserialized as is, with no decryption.
	/// </summary>
	public static QuestProgressContainer Load (string path)
	{
		if (!File.Exists (path)) {
			return null;
		} else {
			var serializer = new XmlSerializer (typeof(QuestProgressContainer));
			using (var stream = new FileStream (path, FileMode.Open)) {
				return serializer.Deserialize (stream) as QuestProgressContainer;
			}

		}
	}

	public static XmlDocument LoadXML (string path)
	{
		if (!File.Exists (path)) {
			return null;
		} else {
			XmlDocument doc = new XmlDocument ();
			// With no resolver, loading does not fetch external resources such as referenced DTDs.
			doc.XmlResolver = null;
			doc.Load (path);

			return doc;
		}
	}

	public static QuestProgressContainer LoadFromText (string text)
	{
		var serializer = new XmlSerializer (typeof(QuestProgressContainer));
		return serializer.Deserialize (new StringReader (text)) as QuestProgressContainer;
		
		
	}
}
