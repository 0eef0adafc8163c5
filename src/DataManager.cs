/*
 * Keeps player statistics and unlock progress in PlayerPrefs under short key strings, shows those
 * statistics in UI text fields, sends custom analytics events, and converts between lowercase
 * letters and the indices 0 to 25. Awake stores the component in a static field so other scripts
 * can reach it, which means calls through that field only work after Awake has run. AddData writes
 * counters under the same keys that UpdateStatistics and CheckBackgroundAvailability later read
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if more than one DataManager wakes, the last one to run Awake is the one
    /// kept.
    /// </summary>
    public static DataManager instance;

    public Text totalKillsText, totalBossKillsText, totalDamageText, totalShotsText, totalGamesText, totalWavesCompletedText;
    /// <summary>
    /// PlayerPrefs keys for saved values; because these fields are public and serialized, values
    /// set in the Unity inspector take the place of these defaults, so renaming a key here or there
    /// orphans any data saved under the old key.
    /// </summary>
    public string accessoryArsenal1funnyString = "A1",
    accessoryArsenal2funnyString = "A2",
    accessoryArsenal3funnyString = "A3",
    accessoryArsenal4funnyString = "A4",
    currencyGainedString = "B1",
    currencyUsedString = "B2",
    currencyRecordString = "B3",
    currencyFunnyString = "B4",
    xpFunnyString = "C1",
    waveRecordFunnyString = "D1",
    wavePercentageFloatFunnyString = "D2",
    doubleXpDurationFunnyString = "E1",
    weaponArsenal1funnyString = "W1",
    weaponArsenal2funnyString = "W2",
    weaponArsenal3funnyString = "W3",
    weaponArsenal4funnyString = "W4",
    totalKillsString = "X1",
    totalBossKillsString = "X2",
    totalDamageString = "X3",
    totalShotsString = "X4",
    totalGamesString = "X5",
    totalWavesCompletedString = "X6",
    rockChallengeString = "Z1"
    ;

    private void Awake() {
        instance = this;
    }

    /// <summary>
    /// Each check stands alone and any one match returns true; an unknown reqString returns false.
    /// reqAmount is ignored for "beta" and "default", and a missing key reads as 0. The level check
    /// adds one to GameManager.playerLevel, so a playerLevel of 4 passes a reqAmount of 5.
    /// </summary>
    public bool CheckBackgroundAvailability(string reqString,int reqAmount){
        bool shouldAdd = false;
        if(reqString == "beta" && PlayerPrefs.GetInt("PlayedB") == 1)
            shouldAdd = true;
        if(reqString == "default")
            shouldAdd = true;
        if(reqString == "totalkills" && PlayerPrefs.GetInt(totalKillsString) >= reqAmount)
            shouldAdd = true;
        if(reqString == "rockchallenge" && PlayerPrefs.GetInt(rockChallengeString) >= reqAmount)
            shouldAdd = true;
        if(reqString == "playerlevel" && GameManager.playerLevel+1 >= reqAmount)
            shouldAdd = true;
        return shouldAdd;
    }

    /// <summary>
    /// Both outcomes go to the same "Rates" event and differ only in their parameter key.
    /// </summary>
    public void AnalyticsRatedGame(bool rated){
        if(rated)
            Analytics.CustomEvent("Rates", new Dictionary<string, object> { {"Yes", 1} } );
        else
            Analytics.CustomEvent("Rates", new Dictionary<string, object> { {"No", 1} } );

    }

    /// <summary>
    /// A null source sends nothing, which keeps a null out of the dictionary key, where it would
    /// throw.
    /// </summary>
    public void WatchedAnAdFromSource(string adSource){
        if(adSource != null)
            Analytics.CustomEvent("RewardedAdvert", new Dictionary<string, object> { {adSource, 1} } );
    }
    public void WatchedRegularAd(){
        Analytics.CustomEvent("RegularAd", new Dictionary<string, object> { {"regAd", 1} } );
    }

    public void AnalyticsTotalGames(){
        Analytics.CustomEvent("TotalGames", new Dictionary<string, object> { {"Games", 1} } );
    }

    public void AnalyticsTotalWaves(){
        // Shares the "TotalRounds" event name with AnalyticsReachedRound; only the parameter key
        // ("Total" versus "Round" plus a number) tells them apart.
        Analytics.CustomEvent("TotalRounds", new Dictionary<string, object> { {"Total", 1} } );
    }

    public void AnalyticsTotalKills(int amount){
        Analytics.CustomEvent("TotalKills", new Dictionary<string, object> { {"TotalKills", amount} } );
    }

    /// <summary>
    /// The level goes into the parameter key rather than the value, so level 3 sends the key
    /// "Level3" with value 1.
    /// </summary>
    public void AnalyticPlayerLevelReaches(int level){
        string lev = "Level";
        lev += level.ToString();
        Analytics.CustomEvent("PlayerLevels", new Dictionary<string, object> {{ lev, 1 }} );
    }

    /// <summary>
    /// Round 7 sends the key "Round7" under the "TotalRounds" event.
    /// </summary>
    public void AnalyticsReachedRound(int round){
        string wave = "Round";
        wave += round.ToString();
        Analytics.CustomEvent("TotalRounds", new Dictionary<string, object> { {wave, 1} } );
    }

    /// <summary>
    /// Every Text field must be assigned before this is called. Adding string.Empty turns each
    /// stored int into its decimal text, and keys never written show "0".
    /// </summary>
    public void UpdateStatistics(){
        totalKillsText.text = PlayerPrefs.GetInt(totalKillsString) + string.Empty;
        totalBossKillsText.text = PlayerPrefs.GetInt(totalBossKillsString) + string.Empty;
        totalDamageText.text = PlayerPrefs.GetInt(totalDamageString) + string.Empty;
        totalShotsText.text = PlayerPrefs.GetInt(totalShotsString) + string.Empty;
        totalGamesText.text = PlayerPrefs.GetInt(totalGamesString) + string.Empty;
        totalWavesCompletedText.text = PlayerPrefs.GetInt(totalWavesCompletedString) + string.Empty;
    }

    /// <summary>
    /// Amounts of zero or below are dropped, so calls made through this method only ever raise a
    /// stored counter. The first write to a new key starts from 0, so AddData("X1", 5) on a fresh
    /// save stores 5.
    /// </summary>
    public void AddData(string saveId, int amount){
        if(amount > 0)
            PlayerPrefs.SetInt(saveId, PlayerPrefs.GetInt(saveId) + amount);
    }


    /// <summary>
    /// Matching is exact and case-sensitive, so "A", "ab", an empty string or null all give 0, the
    /// same result as "a". For example "c" gives 2.
    /// </summary>
    public int IntFromAlphabet(string entryCharacter){
        int intValue = 0;
        if(entryCharacter == "a")
            intValue = 0;
        if(entryCharacter == "b")
            intValue = 1;
        if(entryCharacter == "c")
            intValue = 2;
        if(entryCharacter == "d")
            intValue = 3;
        if(entryCharacter == "e")
            intValue = 4;
        if(entryCharacter == "f")
            intValue = 5;
        if(entryCharacter == "g")
            intValue = 6;
        if(entryCharacter == "h")
            intValue = 7;
        if(entryCharacter == "i")
            intValue = 8;
        if(entryCharacter == "j")
            intValue = 9;
        if(entryCharacter == "k")
            intValue = 10;
        if(entryCharacter == "l")
            intValue = 11;
        if(entryCharacter == "m")
            intValue = 12;
        if(entryCharacter == "n")
            intValue = 13;
        if(entryCharacter == "o")
            intValue = 14;
        if(entryCharacter == "p")
            intValue = 15;
        if(entryCharacter == "q")
            intValue = 16;
        if(entryCharacter == "r")
            intValue = 17;
        if(entryCharacter == "s")
            intValue = 18;
        if(entryCharacter == "t")
            intValue = 19;
        if(entryCharacter == "u")
            intValue = 20;
        if(entryCharacter == "v")
            intValue = 21;
        if(entryCharacter == "w")
            intValue = 22;
        if(entryCharacter == "x")
            intValue = 23;
        if(entryCharacter == "y")
            intValue = 24;
        if(entryCharacter == "z")
            intValue = 25;
        return intValue;
    }

    /// <summary>
    /// Any number outside 0 to 25, negative ones included, gives "a", the same result as 0. For
    /// inputs "a" to "z" this undoes IntFromAlphabet, so IntFromAlphabet("q") gives 16 and 16 maps
    /// back to "q".
    /// </summary>
    public string AlphabetFromNumbre(int numberEntry){
        string stringValue = "a";
        
        if(numberEntry == 0)
            stringValue = "a";
        if(numberEntry == 1)
            stringValue = "b";
        if(numberEntry == 2)
            stringValue = "c";
        if(numberEntry == 3)
            stringValue = "d";
        if(numberEntry == 4)
            stringValue = "e";
        if(numberEntry == 5)
            stringValue = "f";
        if(numberEntry == 6)
            stringValue = "g";
        if(numberEntry == 7)
            stringValue = "h";
        if(numberEntry == 8)
            stringValue = "i";
        if(numberEntry == 9)
            stringValue = "j";
        if(numberEntry == 10)
            stringValue = "k";
        if(numberEntry == 11)
            stringValue = "l";
        if(numberEntry == 12)
            stringValue = "m";
        if(numberEntry == 13)
            stringValue = "n";
        if(numberEntry == 14)
            stringValue = "o";
        if(numberEntry == 15)
            stringValue = "p";
        if(numberEntry == 16)
            stringValue = "q";
        if(numberEntry == 17)
            stringValue = "r";
        if(numberEntry == 18)
            stringValue = "s";
        if(numberEntry == 19)
            stringValue = "t";
        if(numberEntry == 20)
            stringValue = "u";
        if(numberEntry == 21)
            stringValue = "v";
        if(numberEntry == 22)
            stringValue = "w";
        if(numberEntry == 23)
            stringValue = "x";
        if(numberEntry == 24)
            stringValue = "y";
        if(numberEntry == 25)
            stringValue = "z";

        return stringValue;
    }
}
