using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace BetManager
{
    /// <summary>
    /// The bet database, read from one XML file: its currency, the names of sports, bet types and
    /// bookmakers by id, and the bets. Numbers and dates are read culture-invariant. Nothing
    /// writes the file.
    /// </summary>
    class Manager
    {
        public Manager(String path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            szCurrency = root.GetAttribute("currency");
            ReadNames(root.SelectNodes("sports/sport"), sports);
            ReadNames(root.SelectNodes("bettypes/bettype"), betTypes);
            ReadNames(root.SelectNodes("bookmakers/bookmaker"), bookmakers);
            foreach (XmlElement b in root.SelectNodes("bets/bet"))
            {
                XmlNodeList legs = b.SelectNodes("leg");
                Apuesta a = new Apuesta(legs.Count);
                a.date = XmlConvert.ToDateTime(b.GetAttribute("date"), XmlDateTimeSerializationMode.Unspecified);
                a.nType = XmlConvert.ToInt32(b.GetAttribute("type"));
                a.nStatus = XmlConvert.ToInt32(b.GetAttribute("status"));
                a.nBookMaker = XmlConvert.ToInt32(b.GetAttribute("bookmaker"));
                a.dStake = XmlConvert.ToDecimal(b.GetAttribute("stake"));
                a.dWinings = XmlConvert.ToDecimal(b.GetAttribute("winnings"));
                a.dBenefits = XmlConvert.ToDecimal(b.GetAttribute("benefits"));
                for (int i = 0; i < legs.Count; i++)
                {
                    XmlElement leg = (XmlElement)legs[i];
                    a.bets[i].nSport = XmlConvert.ToInt32(leg.GetAttribute("sport"));
                    a.bets[i].nBetType = XmlConvert.ToInt32(leg.GetAttribute("bettype"));
                }
                apuestas.Add(a);
            }
        }

        public String szCurrency;
        /// <summary>
        /// The bets, as the ArrayList of Apuesta that the charts take.
        /// </summary>
        public ArrayList apuestas = new ArrayList();
        public SortedList<int, String> sports = new SortedList<int, String>();
        public SortedList<int, String> betTypes = new SortedList<int, String>();
        public SortedList<int, String> bookmakers = new SortedList<int, String>();

        public String GetDBCurrency()
        {
            return szCurrency;
        }

        /// <summary>
        /// The name the database gives the id, or "" for an id it doesn't hold.
        /// </summary>
        public String GetSportValue(int id)
        {
            return GetValue(sports, id);
        }

        public String GetBetTypeValue(int id)
        {
            return GetValue(betTypes, id);
        }

        public String GetBookmakerValue(int id)
        {
            return GetValue(bookmakers, id);
        }

        private static String GetValue(SortedList<int, String> names, int id)
        {
            String name;
            return names.TryGetValue(id, out name) ? name : "";
        }

        private static void ReadNames(XmlNodeList nodes, SortedList<int, String> names)
        {
            foreach (XmlElement e in nodes)
            {
                names.Add(XmlConvert.ToInt32(e.GetAttribute("id")), e.GetAttribute("name"));
            }
        }
    }
}
