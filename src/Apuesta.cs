/*
 * Holds one betting record: Apuesta carries the date, type, odds, stake, money results, bookmaker,
 * status and remarks, plus an array of Bet legs. Each leg holds a sport, a bet type and event, bet
 * and result texts. Both are plain containers with public fields, and their constructors only set
 * starting values.
 */
using System;

namespace BetManager
{
    struct Bet
    {
        /// <summary>
        /// The argument is never read; it only lets a struct declare a constructor, which here
        /// marks sport and bet type as unset with -1.
        /// </summary>
        public Bet(int i)
        {
            nStatus = 0;
            nSport = nBetType = -1;
            bMatch = true;
            szEvent = szBet = szResult = szMatch2= "";
        }
        public int nSport;
        public Boolean bMatch;
        public int nStatus;
        public String szEvent;
        public String szMatch2;
        public int nBetType;
        public String szBet;
        public String szResult;

    }
    class Apuesta
    {
        public Apuesta(int numBets)
        {
            bets = new Bet[numBets];
            date = DateTime.Today;
            nNumBets = numBets;
            for (int i = 0; i < numBets; i++)
            {
                // Legs are filled field by field rather than through Bet(int), so sport and bet
                // type start at 0, bMatch stays false and szMatch2 stays null.
                bets[i].nSport = bets[i].nBetType =0;
                bets[i].szResult = bets[i].szEvent = bets[i].szBet = "";
            }
            dOdds = dStake = dWinings = dBenefits = 0.0M;
            nNumerador = nDenominador = nType = nStatus = 0;
            nBookMaker = -1;
            szRemarks = "";
            bFractional = false;
        }
        
        public DateTime date;
        public int nType;
        public int nNumBets;
        public Bet[] bets;
        
        public Boolean bFractional;
        public decimal dOdds;
        public int nNumerador;
        public int nDenominador;
        public decimal dStake;
        public decimal dWinings;
        public decimal dBenefits;
        public int nBookMaker;
        public int nStatus;
        public String szRemarks;
        

    }
}
