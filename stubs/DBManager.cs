// Stand-in for the SIS (in-app billing) database manager. Funds are the game's own local balance,
// kept in PlayerPrefs; purchases are billing and answer unpaid unless a test sets one.
using System.Collections.Generic;
using UnityEngine;

namespace SIS
{
    public class DBManager : MonoBehaviour
    {
        static DBManager instance;
        internal static readonly HashSet<string> purchases = new HashSet<string>();

        void Awake()
        {
            if (instance != null)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public static DBManager GetInstance() => instance;

        public static int GetFunds(string currency) => PlayerPrefs.GetInt("Funds_" + currency);

        public static void SetFunds(string currency, int value) => PlayerPrefs.SetInt("Funds_" + currency, value);

        public static void IncreaseFunds(string currency, int value) => SetFunds(currency, GetFunds(currency) + value);

        public static bool isPurchased(string id) => purchases.Contains(id);
    }
}
