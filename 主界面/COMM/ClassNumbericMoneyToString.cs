/*
 * ConvertSum reads the amount text, first in the current culture and then in the invariant one. It
 * rounds the amount to whole fen and splits it into yuan and fen. The yuan go to IntegerText as a
 * digit string, and the 角 and 分 digits are added after 元. The sign is written once, in front.
 */
using System;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace 主界面.COMM
{
    /// <summary>
    /// 金额大写: an amount written as Chinese capital money text.
    /// </summary>
    public class ClassNumbericMoneyToString
    {
        private const string Digits = "零壹贰叁肆伍陆柒捌玖";
        private static readonly string[] PlaceUnits = { "", "拾", "佰", "仟" };

        /// <summary>
        /// 1234.5 gives 壹仟贰佰叁拾肆元伍角, 10.05 gives 壹拾元零伍分, 0 gives 零元整 and -8 gives 负捌元整.
        /// The amount is rounded to the fen. Text that is not a finite number gives "".
        /// </summary>
        public static string ConvertSum(string amount)
        {
            double value;
            if (!double.TryParse(amount, NumberStyles.Float, CultureInfo.CurrentCulture, out value)
                && !double.TryParse(amount, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return "";
            }
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return "";
            }
            BigInteger yuan;
            int fen = 0;
            double abs = Math.Abs(value);
            // Amounts below 1e15 keep their fen through decimal arithmetic. At 1e15 and above the
            // fen are dropped and the amount is rounded to whole yuan.
            if (abs < 1e15)
            {
                // Example: 10.05 becomes 1005 cents, so yuan is 10 (BigInteger drops the .05 of
                // 1005/100) and fen is 5.
                decimal cents = Math.Round((decimal)abs * 100, MidpointRounding.AwayFromZero);
                yuan = new BigInteger(cents / 100);
                fen = (int)(cents % 100);
            }
            else
            {
                yuan = new BigInteger(Math.Round(abs));
            }
            if (yuan.IsZero && fen == 0)
            {
                return "零元整";
            }
            // Rounding can give zero for a negative value, such as -0.001; that case returns 零元整
            // above and never takes the 负 sign.
            var sb = new StringBuilder(value < 0 ? "负" : "");
            if (!yuan.IsZero)
            {
                sb.Append(IntegerText(yuan.ToString())).Append("元");
            }
            if (fen == 0)
            {
                return sb.Append("整").ToString();
            }
            if (fen / 10 > 0)
            {
                sb.Append(Digits[fen / 10]).Append("角");
            }
            else if (!yuan.IsZero)
            {
                sb.Append("零");
            }
            if (fen % 10 > 0)
            {
                sb.Append(Digits[fen % 10]).Append("分");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Groups of four digits take 万, 亿, 万亿, 亿亿...; a run of zeros between digits reads as one 零.
        /// </summary>
        private static string IntegerText(string digits)
        {
            var sb = new StringBuilder();
            bool zeroPending = false;
            bool groupHasDigit = false;
            for (int i = 0; i < digits.Length; i++)
            {
                int power = digits.Length - 1 - i;
                int d = digits[i] - '0';
                if (d == 0)
                {
                    // A zero only marks a pending 零, written before the next non-zero digit. Zeros
                    // at the end never write one.
                    zeroPending = sb.Length > 0;
                }
                else
                {
                    if (zeroPending)
                    {
                        sb.Append("零");
                    }
                    sb.Append(Digits[d]).Append(PlaceUnits[power % 4]);
                    zeroPending = false;
                    groupHasDigit = true;
                }
                // At the end of each four-digit group that held a digit, the group unit follows:
                // group 1 is 万, 2 is 亿, 3 is 万亿. Example: "100500" gives 壹拾万零伍佰.
                if (power % 4 == 0 && power > 0)
                {
                    if (groupHasDigit)
                    {
                        int group = power / 4;
                        sb.Append(group % 2 == 1 ? "万" : "");
                        for (int k = 0; k < group / 2; k++)
                        {
                            sb.Append("亿");
                        }
                    }
                    groupHasDigit = false;
                }
            }
            return sb.ToString();
        }
    }
}
