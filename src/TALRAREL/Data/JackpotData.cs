/*
 * Jackpot data holders: gold and coin amounts for a bad beat jackpot, base jackpot settings with a
 * big blind, and a winner's record; only BaseJackpotData is marked Serializable.
 */
using System;
using UnityEngine;

namespace TALRAREL.Data
{
    public class BadBeatJackpot
    {
        public long gold;
        public long coin;
    }

    [Serializable]
    public class BaseJackpotData
    {
        public int Paid;
        public int Friend;
        public long BigBlind;
        public long BaseJackpot;
        public long RFJ;
    }

    public class JackpotUserData
    {
        public string Nick;
        public int Avata;
        public long JackPotMoney = 0;
        public long BigBlind;
        public string Jokbo;
        public string RegDate;
    }
}
