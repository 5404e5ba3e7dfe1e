/*
 * Draws distinct random integers by rejection sampling, then uses seven of them as ids to look up
 * player auto-names in the resource data. Each call replaces the list held in the matching static
 * field and returns that same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class OwnUtility
{
    /// <summary>
    /// Replaced on every call to GetDiffRandomInt, so a list returned earlier stops being the one
    /// held here.
    /// </summary>
    private static List<int> _randomInts;
    private static List<string> _autoNames;

    /// <summary>
    /// 从一个范围内随机取出不重复的整数
    /// </summary>
    /// <param name="count">取出随机整数的数量</param>
    /// <param name="min">随机整数的最小值</param>
    /// <param name="max">随机整数的最大值</param>
    /// <returns>取出的随机整数</returns>
    public static List<int> GetDiffRandomInt(int count, int min, int max)
    {
        _randomInts = new List<int>(count);
        Hashtable hashtable = new Hashtable(count);
        Random r = new Random();
        int i = 0;
        // Random.Next excludes max, so values fall in [min, max). The loop ends only after count
        // distinct values are drawn, which needs count to be no greater than max - min. Repeated
        // draws are dropped by the hashtable check.
        while (hashtable.Count < count)
        {
            int temp = r.Next(min, max);
            if (!hashtable.ContainsKey(temp))
            {
                hashtable.Add(temp, temp);
                _randomInts.Add(temp);
            }
            i++;
        }
        return _randomInts;
    }

    /// <summary>
    /// 获取随机自动名字
    /// </summary>
    /// <returns>随机名字列表</returns>
    public static List<string> GetAutoNames()
    {
        _autoNames = new List<string>(7);
        // Seven distinct ids from 1000 to 1199, each resolved to a name below.
        List<int> ids = OwnUtility.GetDiffRandomInt(7, 1000, 1200);
        for (int i = 0; i < ids.Count; i++)
        {
            string autoName = GameKernel.Get<DataCenter>().GetResBinData().GetPlayerAutoNameById(ids[i]).Name;
            _autoNames.Add(autoName);
        }
        return _autoNames;
    }
    
}
