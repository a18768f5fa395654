/*
 * Turns a decimal integer string into a short display label. The value is parsed as an unbounded
 * integer and compared against descending powers of a thousand. The digits above the matched power
 * are kept with one truncated decimal digit and a unit suffix. Values up to 1000 come back as
 * plain digits, and anything past the largest threshold gets a fixed label.
 */
using Newtonsoft.Json;
using UnityEngine;
using FairyGUI;
using System.Numerics;

public static class MathChange {

    /// <summary>
    /// Throws the usual parse exception when the string is not an integer. Each comparison is
    /// strict, so a value equal to a threshold falls to the next lower unit: 1000000 gives 1000.0k.
    /// </summary>
    public static string OnChangeGlodNumber(string strTotal){
        //1000000000000000000000000 yotta
        //1000000000000000000000 zetta
        //1000000000000000000 exa
        //1000000000000000 peta
        //1000000000000 tera
        //1000000000 giga
        //1000000 mega
        //1000 kilo
        BigInteger totalMoney=BigInteger.Parse(strTotal);
        // A negative value is only logged. It matches no threshold and is returned as its own
        // digits by the last branch.
        if(totalMoney<0){
            Debug.Log(strTotal+"<color=red>=====金币单次为  总数=================="+"</color>"+totalMoney);

        }
        if(totalMoney>BigInteger.Parse("1000000000000000000000000000000")){
            return "999.9ae";
        }else if(totalMoney>BigInteger.Parse("1000000000000000000000000000")){
            int countYi=totalMoney.ToString().Length - (BigInteger.Parse("1000000000000000000000000000").ToString().Length-1);
            return totalMoney.ToString().Insert(countYi,".").Substring(0,countYi+2)+"ae";

        }
        else if(totalMoney>BigInteger.Parse("1000000000000000000000000")){
            int countYi=totalMoney.ToString().Length - (BigInteger.Parse("1000000000000000000000000").ToString().Length-1);
            return totalMoney.ToString().Insert(countYi,".").Substring(0,countYi+2)+"ad";
         }
        else if(totalMoney>BigInteger.Parse("1000000000000000000000")){
            int countYi=totalMoney.ToString().Length - (BigInteger.Parse("1000000000000000000000").ToString().Length-1);
            return totalMoney.ToString().Insert(countYi,".").Substring(0,countYi+2)+"ac";
        }
        else if(totalMoney>BigInteger.Parse("1000000000000000000")){
            int countYi=totalMoney.ToString().Length - (BigInteger.Parse("1000000000000000000").ToString().Length-1);
            return totalMoney.ToString().Insert(countYi,".").Substring(0,countYi+2)+"ab";
        }
        else if(totalMoney>BigInteger.Parse("1000000000000000")){
            int countYi=totalMoney.ToString().Length - (BigInteger.Parse("1000000000000000").ToString().Length-1);
            return totalMoney.ToString().Insert(countYi,".").Substring(0,countYi+2)+"aa";
        }
        else if(totalMoney>BigInteger.Parse("1000000000000")){
            int countYi=totalMoney.ToString().Length - (BigInteger.Parse("1000000000000").ToString().Length-1);
            return totalMoney.ToString().Insert(countYi,".").Substring(0,countYi+2)+"t";
        }
        else if(totalMoney>BigInteger.Parse("1000000000")){
            int countYi=totalMoney.ToString().Length - (BigInteger.Parse("1000000000").ToString().Length-1);
            return totalMoney.ToString().Insert(countYi,".").Substring(0,countYi+2)+"b";
        }else if(totalMoney>BigInteger.Parse("1000000")){
            // The count is the number of digits left of the unit: total digits minus the
            // threshold's zeros. For 1234567, 7 - 6 = 1. Inserting a point gives 1.234567, and
            // keeping count+2 characters yields 1.2, then m. The rest is cut, not rounded.
            int countWan=totalMoney.ToString().Length - (BigInteger.Parse("1000000").ToString().Length-1);
            return totalMoney.ToString().Insert(countWan,".").Substring(0,countWan+2)+"m";
        }else if(totalMoney>BigInteger.Parse("1000")){
            int countWan=totalMoney.ToString().Length - (BigInteger.Parse("1000").ToString().Length-1);
            return totalMoney.ToString().Insert(countWan,".").Substring(0,countWan+2)+"k";
        }else{
            return totalMoney.ToString();
        }
    }

}
