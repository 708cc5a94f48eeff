/*
 * Rebuilds the posture list whenever an OnVehicleSelect event carries a vehicle name. It records
 * the name on SMBinding and destroys the existing items. It then scrolls the container back to the
 * top and adds one PostureItem per posture PostureManager returns for that vehicle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PostureForm : MonoBehaviour
{
	private void Awake()
	{
		UFEventCenter.AddListener<string>(UFGameEvent.OnVehicleSelect, new UFEventCenter.UFEventDeliver<string>(this.SelectVehicleHandler));
	}

	
	private void OnEnable()
	{
	}

	
	public void SelectVehicleHandler(string vehicleName)
	{
		// An empty name is stored and looked up as "None".
		if (vehicleName == string.Empty)
		{
			vehicleName = "None";
		}
		UFSingleton<SMBinding>.Instance.selectedVehicle = vehicleName;
		this.ClearPostures();
		// Resets only y to 0 so a new list starts at the top; x is kept.
		this.postureItemCont.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.postureItemCont.GetComponent<RectTransform>().anchoredPosition.x, 0f);
		List<PostureUnitData> postureByVehicle = UFSingleton<PostureManager>.Instance.GetPostureByVehicle(vehicleName);
		if (postureByVehicle != null)
		{
			for (int i = 0; i < postureByVehicle.Count; i++)
			{
				GameObject item = UFSingleton<UFResourcesManager>.Instance.LoadResources<GameObject>("Prefabs/PostureItem", false);
				PostureItem postureItem = item.GetComponent<PostureItem>();
				// The index is the posture's position in the returned list.
				postureItem.index = i;
				postureItem.UpdateData(vehicleName, postureByVehicle[i].postureIcon.name, postureByVehicle[i].postureIcon, postureByVehicle[i].coins);
				item.transform.SetParent(this.postureItemCont);
				item.transform.localScale = Vector3.one;
			}
		}
	}

	
	public void ClearPostures()
	{
		UFUnityTools.DestroyAllChildObject(this.postureItemCont);
	}

	private void OnDestroy()
	{
		UFEventCenter.RemoveListener<string>(UFGameEvent.OnVehicleSelect, new UFEventCenter.UFEventDeliver<string>(this.SelectVehicleHandler));
	}

	
	public Transform postureItemCont;
}
