/*
 * xUnit cases that pin down the business helpers' rules: inclusive day and month counts, the
 * return-day adjustment, capital Chinese money wording, truncation by GBK byte count and lenient
 * number parsing. Each helper is called directly with fixed inputs.
 */
using System;
using Xunit;
using 主界面.BLEntityClass;
using 主界面.COMM;

namespace 主界面.Tests
{
    public class CommRulesTests
    {
        [Fact]
        public void DateDiff_counts_both_end_days_and_months()
        {
            var d = new DateTime(2024, 3, 1);
            // Both end days count, so a single date is one day, and an end before the start gives
            // 0 rather than a negative number.
            Assert.Equal(1, DateDiff.Diff(d, d, "天"));
            Assert.Equal(10, DateDiff.Diff(d, new DateTime(2024, 3, 10), "天"));
            Assert.Equal(0, DateDiff.Diff(d, d.AddDays(-1), "天"));
            // Each calendar month touched counts, so December 15, 2023 through December 2, 2024 is
            // 13 even though the span is a few days short of a full year.
            Assert.Equal(3, DateDiff.Diff(new DateTime(2024, 1, 1), new DateTime(2024, 3, 31), "月"));
            Assert.Equal(0, DateDiff.Diff(new DateTime(2024, 2, 1), new DateTime(2024, 1, 31), "月"));
            Assert.Equal(13, DateDiff.Diff(new DateTime(2023, 12, 15), new DateTime(2024, 12, 2), "月"));
            Assert.Equal(new DateTime(2025, 1, 1), DateDiff.SetToNextMonth(new DateTime(2024, 12, 31), 1));
        }

        [Fact]
        public void HeadTailAdjust_charges_the_return_day_only_under_whole_days()
        {
            Assert.Equal(1, HeadTailAdjust.getAdjustValue("0 前后整天", 0, "租出", "归还"));
            Assert.Equal(1, HeadTailAdjust.getAdjustValue("0 前后整天", 1, "租入", "归还"));
            Assert.Equal(0, HeadTailAdjust.getAdjustValue("0 前后整天", 0, "租出", "租出"));
            Assert.Equal(0, HeadTailAdjust.getAdjustValue("3 入库月整月，出库月整月", 0, "租出", "归还"));
        }

        [Theory]
        [InlineData("1234.5", "壹仟贰佰叁拾肆元伍角")]
        [InlineData("0", "零元整")]
        [InlineData("-8", "负捌元整")]
        [InlineData("10.05", "壹拾元零伍分")]
        [InlineData("0.3", "叁角")]
        [InlineData("100001", "壹拾万零壹元整")]
        [InlineData("120003400", "壹亿贰仟万零叁仟肆佰元整")]
        [InlineData("1010", "壹仟零壹拾元整")]
        [InlineData("99.995", "壹佰元整")]
        [InlineData("2.1000000000000001", "贰元壹角")]
        [InlineData("1E+16", "壹亿亿元整")]
        [InlineData("abc", "")]
        public void ConvertSum_writes_capital_money(string amount, string expected)
        {
            // The cases show rounding to cents before wording, so 99.995 reads as 100 yuan. They
            // also show a single zero written across a gap in a unit group, scientific notation
            // accepted and unparsable text returned as empty.
            Assert.Equal(expected, ClassNumbericMoneyToString.ConvertSum(amount));
        }

        [Fact]
        public void CutStringByBytes_counts_gbk_bytes_without_splitting_a_character()
        {
            // Each Chinese character takes two GBK bytes, so a limit of five keeps 钢管 rather than
            // cutting 扣 in half.
            Assert.Equal("钢管", ClassDisplayTransfer.CutStringByBytes("钢管扣件", 5));
            Assert.Equal("A1钢", ClassDisplayTransfer.CutStringByBytes("A1钢管", 4));
            Assert.Equal("AB", ClassDisplayTransfer.CutStringByBytes("AB", 6));
            Assert.Equal("", ClassDisplayTransfer.CutStringByBytes(null, 6));
        }

        [Fact]
        public void ClassDataValuePaser_reads_numbers_and_rejects_the_rest()
        {
            double d;
            // Padding is trimmed, but a unit suffix, DBNull, null and a bool are refused; the get
            // helpers answer 0 where parsing fails.
            Assert.True(ClassDataValuePaser.IsDouble(" 12.5 ", out d));
            Assert.Equal(12.5, d);
            Assert.True(ClassDataValuePaser.IsDouble(3m, out d));
            Assert.Equal(3, d);
            Assert.False(ClassDataValuePaser.IsDouble("12元", out d));
            Assert.False(ClassDataValuePaser.IsDouble(DBNull.Value, out d));
            Assert.False(ClassDataValuePaser.IsDouble(null, out d));
            Assert.False(ClassDataValuePaser.IsDouble(true, out d));
            float f;
            Assert.True(ClassDataValuePaser.IsSingle("2.5", out f));
            Assert.Equal(2.5f, f);
            Assert.Equal(0, ClassDataValuePaser.getDBDouble(DBNull.Value));
            Assert.Equal(7, ClassDataValuePaser.getDBDouble(7));
            Assert.Equal(0, ClassDataValuePaser.getDouble("x"));
        }
    }
}
