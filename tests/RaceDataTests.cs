/*
 * Checks race data generation in RootData. The first test reseeds Unity's random generator twenty
 * times and checks each simulated field. The dogs are numbered 1 to 7 and use distinct rows from
 * one rating band. Section times are fixed fractions of the row's times, ranks follow total time,
 * and dividends rise as rating falls. The second test calls the private single-win routine by
 * reflection with fixed ratings and compares the horse order and the normalised odds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

public class RaceDataTests : TestBase
{
    /// <summary>
    /// For each run type, the first three fractions scale t_c into S1T to S3T, and the last two
    /// scale t_g into S4T and G1T. The Mu row repeats the Ja row.
    /// </summary>
    static readonly Dictionary<string, float[]> Fractions = new Dictionary<string, float[]>
    {
        { HorseRunTypeDefine.Sun, new[] { 0.36856f, 0.2981f, 0.33333f, 0.32f, 0.35027f } },
        { HorseRunTypeDefine.Ep, new[] { 0.36997f, 0.29759f, 0.33244f, 0.31818f, 0.35027f } },
        { HorseRunTypeDefine.Chu, new[] { 0.37067f, 0.29867f, 0.33067f, 0.31989f, 0.34677f } },
        { HorseRunTypeDefine.Ja, new[] { 0.37166f, 0.29947f, 0.32888f, 0.31903f, 0.35121f } },
        { HorseRunTypeDefine.Mu, new[] { 0.37166f, 0.29947f, 0.32888f, 0.31903f, 0.35121f } },
    };

    [Fact]
    public void SimulDataDrawsSevenDogsFromOneBandWithSectionsRanksAndDividends()
    {
        RootData data = RootData.instance;
        HashSet<int> bands = new HashSet<int>();
        for (int seed = 0; seed < 20; seed++)
        {
            UnityEngine.Random.InitState(seed);
            data.CreateSimulData();

            List<DogRacingData> dogs = data.CUR_RACE_LIST;
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, dogs.Select(d => d.hno));
            // The band is r_i / 25 capped at 3, so r_i 60 gives 2 and r_i 90 gives 3. Every dog in
            // a field shares one band, and over the twenty seeds all four bands 0 to 3 must
            // appear.
            Assert.Single(dogs.Select(d => Math.Min(d.tableData.r_i / 25, 3)).Distinct());
            bands.Add(Math.Min(dogs[0].tableData.r_i / 25, 3));
            Assert.Equal(7, dogs.Select(d => d.tableData.uid).Distinct().Count());

            foreach (DogRacingData dog in dogs)
            {
                HorseRunTableData row = dog.tableData;
                SimulatorRecodedData s = dog.simulData;
                float[] f = Fractions[row.h_k];
                Assert.Equal(row.t_c * f[0], s.S1T, 4);
                Assert.Equal(row.t_c * f[1], s.S2T, 4);
                Assert.Equal(row.t_c * f[2], s.S3T, 4);
                Assert.Equal(row.t_g * f[3], s.S4T, 4);
                Assert.Equal(row.t_g * f[4], s.G1T, 4);
                Assert.Equal(s.S1T + s.S2T + s.S3T + s.S4T + s.G1T, s.SPT, 4);
                // Dividends carry at most one decimal place, for example 4.6, so ten times the
                // value is a whole number.
                Assert.Equal(Math.Round(dog.dividend * 10), dog.dividend * 10, 3);
            }

            Assert.Equal(dogs.OrderBy(d => d.simulData.SPT).Select(d => d.hno), data.CUR_RANK_LIST);
            // Sorted from highest o_p down, each dividend must be strictly larger than the one
            // before, and even the favourite pays above 1.
            float[] byRating = dogs.OrderByDescending(d => d.tableData.o_p).Select(d => d.dividend).ToArray();
            Assert.True(byRating[0] > 1);
            for (int i = 1; i < byRating.Length; i++)
            {
                Assert.True(byRating[i] > byRating[i - 1], "seed " + seed + ": " + string.Join(" ", byRating));
            }
        }
        Assert.Equal(4, bands.Count);
    }

    [Fact]
    public void SingleWinAppliesFavouriteCapsSlotMinimumsAndStepsThenNormalises()
    {
        // o_p by hno, the expected hno order, and the rounded odds before the final rescale.
        AssertSingleWin(new[] { 60, 99, 51, 85, 68, 55, 64 }, "2457163", 1.1, 4.6, 8.6, 13.2, 15.5, 19.9, 34.0);
        AssertSingleWin(new[] { 92, 66, 60, 55, 50, 45, 40 }, "1234567", 1.3, 5.2, 8.3, 11.2, 14.2, 19.9, 34.6);
        AssertSingleWin(new[] { 96, 94, 29, 26, 15, 12, 7 }, "1234567", 1.8, 2.0, 10.0, 20.8, 24.6, 34.2, 56.1);
        AssertSingleWin(new[] { 33, 27, 23, 20, 13, 10, 8 }, "1234567", 3.3, 3.4, 6.4, 6.5, 9.4, 18.8, 30.9);
    }

    static void AssertSingleWin(int[] ratings, string order, params double[] odds)
    {
        List<DogRacingData> dogs = new List<DogRacingData>();
        for (int i = 0; i < ratings.Length; i++)
        {
            dogs.Add(new DogRacingData { hno = i + 1, tableData = new HorseRunTableData { o_p = ratings[i] } });
        }
        // GetSingleWin is a private instance method, so it is found by reflection; only hno and
        // o_p are set on the dogs.
        MethodInfo method = typeof(RootData).GetMethod("GetSingleWin", BindingFlags.NonPublic | BindingFlags.Instance);
        SingleDividendData result = (SingleDividendData)method.Invoke(RootData.instance, new object[] { dogs });

        // listHorseNum holds hno in payout order. Ratings 60, 99, 51, 85, 68, 55, 64 sort as 99,
        // 85, 68, 64, 60, 55, 51, which gives 2457163.
        Assert.Equal(order, string.Concat(result.listHorseNum));
        // The rounded odds are rescaled so that the sum of 0.8 / odds is 1. Each POF is odds *
        // scale and each ROF is 0.8 / POF. In the first case the sum is about 1.27, so 1.1 becomes
        // about 1.40.
        double scale = odds.Sum(o => 0.8 / o);
        for (int i = 0; i < odds.Length; i++)
        {
            Assert.Equal(odds[i] * scale, result.dicPof["POF" + (i + 1)], 9);
            Assert.Equal(0.8 / (odds[i] * scale), result.dicRof["ROF" + (i + 1)], 9);
        }
    }
}
