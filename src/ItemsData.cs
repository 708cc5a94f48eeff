/*
 * Loads the item catalog from an XML text asset held by SDKController into a static dictionary
 * keyed by ItemName. Initial replaces itemsInfo with a freshly parsed dictionary, which other
 * code, such as IAP setup, reads afterwards. Each child of the ItemsData root becomes one
 * ItemUnit.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class ItemUnit {

    public string displayName;
    public string itemID;
    public string description;
    public int currencyNumber;
    public double price;

    public ItemUnit(string _itemID, string _displayName, int _currencyNumber, double _price, string _description) {
        displayName = _displayName;
        itemID = _itemID;
        description = _description;
        currencyNumber = _currencyNumber;
        price = _price;
    }
}

public class ItemsData : MonoBehaviour {
    public static string XML_FILE_NAME = "ItemsConfig.xml";

    public static string XML_FILE_PATH {
        get { return Application.dataPath + "/Resources/Configs"; }

    }
    public static Dictionary<ItemName, ItemUnit> itemsInfo = new Dictionary<ItemName, ItemUnit>();

    public static void Initial() {
        itemsInfo = ReadItemsInfoFromXML();
    }

    /// <summary>
    /// 通过物品名字获取itemName
    /// </summary>
    public static ItemName GetItemNameByDisplayName(string displayName) {
        // Matches display names exactly; with no match, or an empty dictionary, the result is
        // ItemName.Item1.
        foreach (var item in itemsInfo) {
            if (item.Value.displayName == displayName) {
                return item.Key;
            }
        }
        return ItemName.Item1;
    }


    static Dictionary<ItemName, ItemUnit> ReadItemsInfoFromXML() {
        Dictionary<ItemName, ItemUnit> dic = new Dictionary<ItemName, ItemUnit>();

        //ItemsConfig.txt 中存储的XML文档放在一个string 中 
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external references such as DTDs aren't fetched while loading.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(Singleton<SDKController>.Instance.itemDataText.text);
        XmlNode ItemNodes = xmlDoc.SelectSingleNode("ItemsData");
        XmlNodeList ItemNodeList = ItemNodes.ChildNodes;
        foreach (XmlElement node in ItemNodeList) {
            // The name attribute must match an ItemName member exactly or Enum.Parse throws; a
            // repeated name makes dic.Add throw, so names are unique per file.
            ItemName itemName = (ItemName)System.Enum.Parse(typeof(ItemName), node.Attributes["name"].Value);
            string itemID = string.Empty;
            // ItemID, DisplayName and Description elements must exist, but may be empty, which
            // leaves that value as an empty string.
            if (node.SelectSingleNode("ItemID").FirstChild != null) {
                itemID = node.SelectSingleNode("ItemID").FirstChild.Value;
            }
            string itemDisplayName = string.Empty;
            if (node.SelectSingleNode("DisplayName").FirstChild != null) {
                itemDisplayName = node.SelectSingleNode("DisplayName").FirstChild.Value;
            }
            // CurrencyNumber and Price are required. Empty or non-numeric text throws.
            // Price is written with a dot, read the same whatever the device's culture.
            int item_currencyNumber = int.Parse(node.SelectSingleNode("CurrencyNumber").FirstChild.Value);
            double item_price = double.Parse(node.SelectSingleNode("Price").FirstChild.Value, System.Globalization.CultureInfo.InvariantCulture);
            string description = string.Empty;
            if (node.SelectSingleNode("Description").FirstChild != null) {
                description = node.SelectSingleNode("Description").FirstChild.Value;
            }

            dic.Add(itemName, new ItemUnit(itemID, itemDisplayName, item_currencyNumber, item_price, description));
        }

        return dic;
    }

    /// <summary>
    /// Returns the text of the last element in the list with a matching name, or an empty string
    /// when none matches or its text is empty.
    /// </summary>
    string GetXMLNodeValue(XmlNodeList xmlNodeList, string nodeName) {
        string value = string.Empty;

        foreach (XmlElement x in xmlNodeList) {
            if (x != null && x.FirstChild != null && x.Name == nodeName) {
                value = x.FirstChild.Value;
            }
        }
        return value;
    }
}
