/*
 * Static data that lasts across scenes: the selected index and a fixed array of seven ItemBought
 * records.
 */
using UnityEngine;

public static class Global
{
    public struct ItemBought
    {
        public string name;
        public float spent;
        public float firstparam;
        public float secondparam;
        public float thirdparam;
        public float fourthparam;
        public int fifthparam;
    }
    public static int indexselected = 0;
    /// <summary>
    /// The array entries start zeroed, with null names.
    /// </summary>
    public static ItemBought[] shopit = new ItemBought[7];
}
