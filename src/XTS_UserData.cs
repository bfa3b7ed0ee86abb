/*
 * Holds the player's saved data in a lazily created singleton. The private constructor tries to
 * load Data from a file under Application.persistentDataPath and fills in defaults if that fails.
 * SaveData writes the whole struct back to the same path. Nothing in this class saves on its own,
 * so callers must call SaveData after they make changes.
 */
using UnityEngine;

public class XTS_UserData {
    public const string fileName = "/xts_usr.d";
    public const string dirName = "/xts";

    private XTS_UserData() {
        //构造函数
        //数据读取
        if (!LoadData()) {
            //默认数据
            data.Sex = 0;
            //男
            data.clothDataBoy.head = 0;
            data.clothDataBoy.cloth = 0;
            data.clothDataBoy.ornament = 0;
            data.clothDataBoy.pant = 0;
            data.clothDataBoy.shoes = 0;
            // Each lock field of both clothing sets starts at 3, and each selection starts at 0.
            data.clothDataBoy.lockHead = 3;
            data.clothDataBoy.lockCloth = 3;
            data.clothDataBoy.lockOrnament = 3;
            data.clothDataBoy.lockPant = 3;
            data.clothDataBoy.lockShoes = 3;
            //女
            data.clothDataGirl.head = 0;
            data.clothDataGirl.cloth = 0;
            data.clothDataGirl.ornament = 0;
            data.clothDataGirl.pant = 0;
            data.clothDataGirl.shoes = 0;
            data.clothDataGirl.lockHead = 3;
            data.clothDataGirl.lockCloth = 3;
            data.clothDataGirl.lockOrnament = 3;
            data.clothDataGirl.lockPant = 3;
            data.clothDataGirl.lockShoes = 3;
            //道具
            data.items.money = 0;
            data.items.scroll = 0;
        }
    }

    /// <summary>
    /// Created on the first GetInstance call; the save file is read only at that moment.
    /// </summary>
    private static XTS_UserData instance = null;
    public Data data;

    /// <summary>
    /// Not part of Data, so it is never saved.
    /// </summary>
    public string currentPoetry = string.Empty;

    public static XTS_UserData GetInstance() {
        if (instance == null) {
            instance = new XTS_UserData();
        }
        return instance;
    }

    public void SaveData() {
        // The path is persistentDataPath followed by "/xts" and then "/xts_usr.d".
        IFile.Save(Application.persistentDataPath + dirName + fileName, data);
    }

    public bool LoadData() {
        object obj = null;
        // Any exception from IFile.Load counts as having no save, so a missing or unreadable file
        // falls back to the defaults.
        try {
            obj = IFile.Load(Application.persistentDataPath + dirName + fileName);
        } catch {
            return false;
        }
        if (obj == null) {
            return false;
        }
        data = (Data)obj;
        return true;
    }

    /// <summary>
    /// These are serializable value types, so fields such as data.items.money can be set in place
    /// through the data field, but a copy of Data taken elsewhere does not write back.
    /// </summary>
    [System.Serializable]
    public struct ClothData {
        public int head;
        public int cloth;
        public int ornament;
        public int pant;
        public int shoes;

        public int lockHead;
        public int lockCloth;
        public int lockOrnament;
        public int lockPant;
        public int lockShoes;
    }
    [System.Serializable]
    public struct Items {
        public int money;
        public int scroll;
    }
    [System.Serializable]
    public struct Data {
        public int Sex;
        public ClothData clothDataBoy;
        public ClothData clothDataGirl;
        public Items items;
    }
}
