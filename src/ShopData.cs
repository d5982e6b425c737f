using UnityEngine;

/// <summary>
/// One shop item: id, price (0 is free), hint count it gives, and store product id.
/// </summary>
public class ShopData {
    public int id;
    public int price;
    public int count;
    public string productID;
}
