/*
 * Saves and loads game state. Building levels go to a binary file under persistentDataPath, as an
 * Int32 count followed by pairs of a BinaryWriter string and an Int32. Everything else goes to
 * PlayerPrefs keys. The "HasSave" key marks that a save exists and is set only after the building
 * file is written. A new game reads its start levels from a Resources TextAsset in the same binary
 * format.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

public class LoadManager {
    //Helpers
    public static bool HasSavedData() {
        return PlayerPrefs.HasKey("HasSave");
    }

    /// <summary>
    /// Only the flag is removed; the file and the other keys stay, but HasSavedData now reports
    /// false, so loading falls back to start data.
    /// </summary>
    public static void ClearSavedData() {
        PlayerPrefs.DeleteKey("HasSave");
    }

    public static void SaveBuildingsToFile(Assets.GameAsset[] _assets){
        Dictionary<string, int> assetLevelMap = new Dictionary<string, int>(_assets.Length);
        foreach(Assets.GameAsset asset in _assets){
            // Dictionary.Add throws ArgumentException if two assets share a SceneId.
            assetLevelMap.Add(asset.SceneId, asset.Level());
        }

        SaveBuildingsToFile(assetLevelMap);
    }

    //Level data IO
    public static void SaveBuildingsToFile(Dictionary<string, int> _assetLevels, bool _isStart = false) {
        string loadPath = GetBuildingsSavePath(_isStart);
        // FileMode.Create replaces any previous save file.
        FileStream fileStream = new FileStream(loadPath, FileMode.Create);
        BinaryWriter writer = new BinaryWriter(fileStream);
        writer.Write(_assetLevels.Count);
        foreach (KeyValuePair<string, int> pair in _assetLevels) {
            writer.Write(pair.Key);
            writer.Write(pair.Value);
        }

        // The writer is flushed first so that buffered data reaches the stream before the stream
        // is disposed.
        writer.Flush();
        fileStream.Dispose();

        if (!_isStart){
            PlayerPrefs.SetInt("HasSave", 1);
        }
    }

    public static Dictionary<string, int> LoadBuildingsFromFile(bool _isStart = false) {
        string loadPath = GetBuildingLoadPath(_isStart);
        Stream stream;
        if (_isStart) {
            // Resources paths omit the extension. The asset bytes are wrapped in a MemoryStream so
            // both sources go through the same reader.
            TextAsset textAsset = (TextAsset)Resources.Load(loadPath);
            stream = new MemoryStream(textAsset.bytes);
        }
        else {
            stream = new FileStream(loadPath, FileMode.Open);
        }

        BinaryReader reader = new BinaryReader(stream);
        // The stored count only sizes the dictionary. Entries are read until PeekChar reports the
        // end of the stream, and a repeated id throws ArgumentException.
        Dictionary<string, int> assetLevelMap = new Dictionary<string, int>(reader.ReadInt32());
        while (reader.PeekChar() != -1) {
            string id = reader.ReadString();
            int level = reader.ReadInt32();
            assetLevelMap.Add(id, level);
        }

        stream.Dispose();
        return assetLevelMap;
    }

    private static string GetBuildingsSavePath(bool _isStart) {
        string path;
        if (_isStart) {
            Debug.LogException(new InvalidOperationException("This operation should never happen!"));
            path = string.Empty;
        }
        else{
            path = Application.persistentDataPath + "/SaveFile.txt";
        }

        return path;
    }

    private static string GetBuildingLoadPath(bool _isStart) {
        string path;
        if (_isStart) {
            path = "Config/SaveFile_Start";
        }
        else{
            path = Application.persistentDataPath + "/SaveFile.txt";
        }

        return path;
    }

    //Other data IO
    public static void SaveYear(int _year) {
        PlayerPrefs.SetInt("Save_Year", _year);
    }

    public static int LoadYear() {
        // GetInt returns 0 when no year was ever saved.
        return PlayerPrefs.GetInt("Save_Year");
    }

    public static void SaveAvatar(string _info) {
        PlayerPrefs.SetString("Save_Avatar", _info);
    }

    public static string LoadAvatar() {
        return PlayerPrefs.GetString("Save_Avatar");
    }

    public static void SaveBudget(Budget _budget) {
        string dataAsString = string.Empty;
        // Eight values are joined with '_' in a fixed order that LoadBudget reads back by index.
        // For example, a tax of 0.2 and leftover of 1500 start the string with "0.2_1500_". Both
        // sides use the current culture's number format.
        dataAsString += _budget.mTaxLevelPercentage + "_";
        dataAsString += _budget.mLeftoverBudget + "_";
        dataAsString += _budget.mHealthBudgetPercentage + "_";
        dataAsString += _budget.mEducationBudgetPercentage + "_";
        dataAsString += _budget.mCultureBudgetPercentage + "_";
        dataAsString += _budget.mBusinessBudgetPercentage + "_";
        dataAsString += _budget.mAdministrationBudgetPercentage + "_";
        dataAsString += _budget.mTourismBudgetPercentage;

        PlayerPrefs.SetString("Save_Budget", dataAsString);
    }

    public static void LoadBudget(Budget _budget) {
        // With no stored budget, GetString returns an empty string. Split then yields a single
        // element, so float.Parse throws FormatException.
        string[] data = PlayerPrefs.GetString("Save_Budget").Split(new char[] { '_' });
        _budget.mTaxLevelPercentage = float.Parse(data[0]);
        _budget.mLeftoverBudget = float.Parse(data[1]);
        _budget.mHealthBudgetPercentage = float.Parse(data[2]);
        _budget.mEducationBudgetPercentage = float.Parse(data[3]);
        _budget.mCultureBudgetPercentage = float.Parse(data[4]);
        _budget.mBusinessBudgetPercentage = float.Parse(data[5]);
        _budget.mAdministrationBudgetPercentage = float.Parse(data[6]);
        _budget.mTourismBudgetPercentage = float.Parse(data[7]);
    }

    public static void SaveUsername(string _username) {
        PlayerPrefs.SetString("Save_Username", _username);
    }

    public static string LoadUserName() {
        return PlayerPrefs.GetString("Save_Username");
    }

    public static void SaveLanguage(string _language) {
        PlayerPrefs.SetString("Save_Language", _language);
    }

    public static string LoadLanguage() {
        return PlayerPrefs.GetString("Save_Language");
    }
}
