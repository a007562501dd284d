/*
 * Menu entries, each holding an array of submenu entries, with an integer Order on both levels.
 * SortMenu and SortSubMenu are non-generic comparers that sort either level ascending by Order,
 * for example in Array.Sort.
 */
using System;
using System.Collections;
using System.Linq;

namespace MediaPlayerFree
{
    public class PlayerMenu
    {
        public string Name { get; set; }
        public string Guid { get; set; }
        public PlayerSubMenu[] items { get; set; }
        public int Order { get; set; }

        public PlayerMenu()
        { 
        }
    }


    public class PlayerSubMenu
    {
        public string Name { get; set; }
        public string Guid { get; set; }
        public int Order { get; set; }
        public PlayerSubMenu()
        {
        }
    }

    class SortMenu : IComparer
    {
        /// <summary>
        /// Returns -1, 1 or 0 by Order, so Order 1 sorts before Order 3. A null argument compares
        /// as equal to anything. So does an argument that is not a PlayerMenu, because its failed
        /// cast is caught.
        /// </summary>
        public int Compare(object x, object y)
        {
            try
            {
                PlayerMenu a = (PlayerMenu)x;
                PlayerMenu b = (PlayerMenu)y;

                if (a == null || b == null)
                { return 0; }

                if (a.Order < b.Order)
                {
                    return -1;
                }
                if (a.Order > b.Order)
                {
                    return 1;
                }
            }
            catch (Exception) { }
            return 0;
        }
    }

    class SortSubMenu : IComparer
    {
        /// <summary>
        /// Same ascending rule for submenus. Equal Order values return 0, and Array.Sort is not
        /// stable, so such entries may end up in either order.
        /// </summary>
        public int Compare(object x, object y)
        {
            try
            {
                PlayerSubMenu a = (PlayerSubMenu)x;
                PlayerSubMenu b = (PlayerSubMenu)y;

                if (a == null || b == null)
                { return 0; }

                if (a.Order < b.Order)
                {
                    return -1;
                }
                if (a.Order > b.Order)
                {
                    return 1;
                }
            }
            catch (Exception) { }
            return 0;
        }
    }
}
