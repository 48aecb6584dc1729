/*
 * Holds one static table that maps integer room keys to string codes, grouped into blocks of ten
 * by room kind, for any code to read through the class name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Has no instance members; the table is reached as GamerCenterId.gameCenter_ID without an instance
/// of this component.
/// </summary>
public class GamerCenterId : MonoBehaviour {

    /// <summary>
    /// Keys 1001–1007 and 0 map to empty strings, so callers get "" rather than a missing key for
    /// them; a key outside the table makes the indexer throw KeyNotFoundException, while
    /// TryGetValue returns false instead.
    /// </summary>
    public static Dictionary<int, string> gameCenter_ID = new Dictionary<int, string>()
    {
        //Online Mode Rooms - (ACC)
        //0 Common Room == Default
        { 1001 ,""},
        { 1002 ,""},
        { 1003 ,""},
        { 1004 ,""},
        { 1005 ,""},
        { 1006 ,""},
        { 1007 ,""},
        
        //Ghost Room
        { 2001 , "BJ001" },
        { 2002 , "BJ002" },
        { 2003 , "BJ003" },
        { 2004 , "BJ004" },
        { 2005 , "BJ005" },
        { 2006 , "BJ006" },
        { 2007 , "BJ007" },

        //Guess Room
        { 2011 , "BJ008" },
        { 2012 , "BJ009" },
        { 2013 , "BJ010" },
        { 2014 , "BJ011" },
        { 2015 , "BJ012" },
        { 2016 , "BJ013" },
        { 2017 , "BJ014" },

        //Sheish Room
        { 2021 , "BJ015" },
        { 2022 , "BJ016" },
        { 2023 , "BJ017" },
        { 2024 , "BJ018" },
        { 2025 , "BJ019" },
        { 2026 , "BJ020" },
        { 2027 , "BJ021" },

        //Hokum Room
        { 2031 , "BJ023" },
        { 2032 , "BJ024" },
        { 2033 , "BJ025" },
        { 2034 , "BJ026" },
        { 2035 , "BJ027" },
        { 2036 , "BJ028" },

        //Support Room
        { 2041 , "BJ043" },
        { 2042 , "BJ044" },
        { 2043 , "BJ045" },
        { 2044 , "BJ046" },
        { 2045 , "BJ047" },
        { 2046 , "BJ048" },
        { 2047 , "BJ049" },
        { 2048 , "BJ050" },
        //Skip Room
        { 0 , "" },
    };
}
