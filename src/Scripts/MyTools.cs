/*
 * Static helpers that format a count of seconds as text, read a dictionary's key or value by
 * position, and shuffle a copy of a list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using System.Security.Cryptography;

public static class MyTools
{
    //convert seconds to HH string.
    public static string ParseSecondsToHH(int seconds)
    {
        // Integer division keeps whole hours only: 7200 gives "2" and 3599 gives "0".
        string hour = (seconds / (60 * 60)).ToString();

        return hour + "小时";
    }

    //convert seconds to HH MM SS string.
    public static string ParseSecondsToHHMM(int seconds)
    {
        string hour = "";
        string minute = "";
        string second = "";

        // Example: 3725 gives iMinute 62, so the output is "1" plus its unit, then "2" plus its
        // unit, with no seconds part because a whole hour exists.
        int iMinute = seconds / 60;

        hour = iMinute / 60 >= 1 ? (iMinute / 60).ToString() + "小时" : "";

        minute = iMinute % 60 != 0 ? (iMinute % 60).ToString() + "分钟" : (iMinute % 60) != 0 ? (iMinute % 60).ToString() + "分钟" : "";

        // Seconds appear only when there is less than an hour. Then 45 becomes "45" plus its unit,
        // while 120 gets a literal "0" seconds part after its minutes.
        second = iMinute / 60 <= 0 && seconds % 60 % 60 != 0 ? (seconds % 60 % 60).ToString() + "秒" : iMinute / 60 >= 1 ? "" : "0秒";

        return hour + minute + second;
    }

    public static string ParseSecondsToHHMMSS(int seconds)
    {
        string hour = "";
        string minute = "";
        string second = "";

        // Every field is padded to two digits, so 3725 gives "01:02:05"; hours of 100 or more keep
        // all their digits.
        hour = seconds / (60 * 60) >= 10 ? (seconds / (60 * 60)).ToString() : "0" + (seconds / (60 * 60)).ToString();
        minute = ((seconds - (60 *60 * int.Parse(hour))) / 60) >= 10 ? ((seconds - (60 * 60 * int.Parse(hour))) / 60).ToString() : "0" + ((seconds - (60 * 60 * int.Parse(hour))) / 60).ToString();
        second = seconds % 60 >= 10 ? (seconds % 60).ToString() : "0" + (seconds % 60).ToString();

        return hour + ":" + minute + ":" + second;
    }

    public static TKey GetDictionaryKeyByIndex<TKey, TValue>(Dictionary<TKey, TValue> dic, int index)
    {
        TKey key = default(TKey);

        try
        {
            // Copies all keys on every call; an out-of-range or negative index is caught, and the
            // result is default(TKey).
            key = dic.Keys.ToArray()[index];
        }
        catch
        {

        }

        return key;
    }

    public static TValue GetDictionaryValueByIndex<TKey, TValue>(Dictionary<TKey, TValue> dic, int index)
    {
        TValue value = default(TValue);

        try
        {
            // Same as the key lookup: values follow the dictionary's enumeration order, and a bad
            // index gives default(TValue).
            value = dic.Values.ToArray()[index];
        }
        catch
        {

        }

        return value;
    }

    /// <summary>
    /// list 随机
    /// </summary>
    public static List<T> RandomList<T>(List<T> inputList)
    {
        // Works on a copy, so inputList is left unchanged; each pass moves one randomly chosen
        // element to the result.
        T[] arr = new T[inputList.Count];
        inputList.CopyTo(arr);
        List<T> arrList = new List<T>();
        arrList.AddRange(arr);
        List<T> randomList = new List<T>();
        while (arrList.Count > 0)
        {
            int randomIndex = UnityEngine.Random.Range(0, arrList.Count);
            T randomValue = arrList[randomIndex];
            // Remove deletes the first equal element, which for duplicate values may not sit at
            // randomIndex, but the result still holds the same elements.
            arrList.Remove(randomValue);
            randomList.Add(randomValue);
        }
        return randomList;
    }
}
