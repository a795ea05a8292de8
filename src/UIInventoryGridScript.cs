/*
 * Builds the inventory grid each time the object is enabled and destroys it on disable. ReDrawGrid
 * always adds 15 slots: one item slot per player item up to that count, then blank slots. It then
 * has the UIGrid reposition them. Each item slot gets its inventory index, a sprite and a rarity
 * color.
 */
using UnityEngine;

public class UIInventoryGridScript : MonoBehaviour {

	public GameObject uigrid_item_prefab;
	public GameObject uigrid_item_blank_prefab;

	// Use this for initialization
	void Start () {
	}
	

	void OnEnable()
	{
		ReDrawGrid();
	}

	public void ReDrawGrid()
	{
		UIGrid grid = transform.GetComponentInChildren<UIGrid>();
		
		int listCount = PlayerManager.use.mSevenPlayer.playerItems.Count;
		// Fixed at 15 slots. With 4 items, slots 0 to 3 hold items and 11 are blank; items past
		// the fifteenth are not shown.
		for(int z=0;z<15; z++)
		{
			if(z<listCount)
			{
				GameObject go = NGUITools.AddChild(this.gameObject,uigrid_item_prefab);

				InvItemHandler item = go.GetComponentInChildren<InvItemHandler>();
				UIButton itemButton = go.GetComponentInChildren<UIButton>();
				// Writes the slot index back onto the player's item, so the slot and the item
				// share the same invId.
				PlayerManager.use.mSevenPlayer.playerItems[z].invId = z;
				item.equipment = PlayerManager.use.mSevenPlayer.playerItems[z];
				//set default if sword
				if(item.equipment.spriteName=="sword1")
				{
					// sword1 is the only item whose button sprite name differs from the item's
					// sprite name.
					itemButton.normalSprite="sword";
				}
				else
				{
					itemButton.normalSprite=item.equipment.spriteName;
				}
				
				Color itemColor=Color.white;
				// Rarities 2 to 5 give blue, yellow, cyan and magenta; any other value stays
				// white.
				switch (item.equipment.rarity)
				{
				case 2:
					itemColor=Color.blue;
					break;
				case 3:
					itemColor=Color.yellow;
					break;
				case 4:
					itemColor=Color.cyan;
					break;
				case 5:
					itemColor=Color.magenta;
					break;
				default:
					itemColor=Color.white;
					break;
				}
				itemButton.defaultColor = itemColor;

			}
			else
			{
				NGUITools.AddChild(this.gameObject,uigrid_item_blank_prefab);
			}

		}

		grid.Reposition();
	}

	void OnDisable()
	{
		clearGrid();
	}

	void clearGrid()
	{
		if(transform.childCount > 0)
		{
			// Destroys every child of this object, working from last to first.
			for(int i = transform.childCount -1; i>=0 ; --i)
			{
				GameObject item = transform.GetChild(i).gameObject;
				Destroy(item);
			}
		}
	}
}
