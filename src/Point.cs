/*
 * Serializable data holders: Content carries address text, a province/city detail and a point
 * count, and Point holds string x and y.
 */
using UnityEngine;


[System.Serializable]
public class Content{
    public string address;
    public Address_Detail address_detail;
    public long point = 0;
}

/// <summary>
/// 地址详情
/// </summary>
[System.Serializable]
public class Address_Detail{
    public string province;
    public string city;
}

[System.Serializable]
public class Point{
    public string x;
    public string y;
}
