/*
 * Keeps the player's gem and gold balances in PlayerPrefs. The static properties read or write the
 * stored value on every access.
 */
using UnityEngine;

public class Money : MonoBehaviour
{

    public static int Gem
    {
        get
        {
            return GetGem();
        }
        set
        {
            SetGem(value);
        }
    }

    public static int Gold
    {
        get
        {
            return GetGold();
        }
        set
        {
            SetGold(value);
        }
    }

    /// <summary>
    /// Deducts only when the balance covers the amount. For example, with 50 gems PayGem(60)
    /// returns false and leaves 50, while PayGem(20) returns true and leaves 30.
    /// </summary>
    public static bool PayGem(int num)
    {
        if (num <= Gem)
        {
            Gem -= num;
            return true;
        }
        return false;
    }

    public static void BuyGem(int num)
    {
        Gem += num;
    }
    public static void BuyGold(int num)
    {
        Gold += num;
    }

    public static bool PayGold(int num)
    {
        if (num <= Gold)
        {
            Gold -= num;
            return true;
        }
        return false;
    }


    public static void SetGem(int num)
    {
        PlayerPrefs.SetInt("Gem", num);
    }

    private static int GetGem()
    {
        return PlayerPrefs.GetInt("Gem");
    }
    public static void SetGold(int num)
    {
        PlayerPrefs.SetInt("Gold", num);
    }

    private static int GetGold()
    {
        return PlayerPrefs.GetInt("Gold");
    }

}
