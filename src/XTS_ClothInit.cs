/*
 * RoleInit builds the shared slot tables, then applies each listed item's saved outfit choice and
 * refreshes its lock icon.
 */
using UnityEngine;

public class XTS_ClothInit : MonoBehaviour 
{
    public GameObject []items;

    public void RoleInit()
    {
        XTS_ItemCtl.Initiate();
        for(int index = 0 ; index < items.Length; index ++)
        {
            items[index].GetComponent<XTS_ItemCtl>().ClothInit();
            items[index].GetComponent<XTS_ItemCtl>().CheckLock();
        }
    }

	void Start () {
	}
}
