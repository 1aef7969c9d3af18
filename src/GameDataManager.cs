/*
 * Keeps the player's progress in PlayerPrefs: coins, hearts, level stars, unlocked level, booster
 * counts and task counters. Most getters also copy the value they read into CommonDataBubble, and
 * the booster setters change that cached value before saving it. Hearts are capped at 5 and refill
 * over time. Their timer is stored as a "month-seconds" string, written by setHrartTime, read by
 * getHeartTime and used by getSurplusTime, which adds hearts back and reports the time left.
 */
using UnityEngine;

public class GameDataManager : Singleton<GameDataManager>
{
    #region 单击获取金币数量


    public int getCoinCountNumber()
    {
        int coinNum = PlayerPrefsKey.GetGameCoins();
        //获取推出应用前最后一次获得金币的数量
        CommonDataBubble.current_coin_number = coinNum;
        return coinNum;
    }

    #endregion

    #region 单击获取当前泡泡数量

    	public int getHeartNumber(){
		// The saved heart count, 5 (the most) before any is spent.
		int heartNum = PlayerPrefs.GetInt("Paopao_count_heart_number", 5);
		CommonDataBubble.current_heart_num = heartNum;
		return heartNum;
	}

    #endregion

    /// <summary>
    /// 增加泡泡数量
    /// </summary>
    /// <param name="num"></param>
    public void AddHeartNumber(int num)
    {

        // The timer is updated with the count from before the change. When the hearts were full
        // (5), spending one starts the refill clock at the current time.
        setHrartTime(getHeartNumber(), num);

        // A total outside 0 to 5 is ignored rather than clamped. For example, 4 + 2 = 6 leaves the
        // stored count at 4.
        int SumHeartNum = getHeartNumber() + num;

        //不允许超过5，也不允许不足0
        if (SumHeartNum >= 0 && SumHeartNum <= 5)
        {
            setHeartNumber(SumHeartNum);
        }

    }

    /// <summary>
    /// 增加金币数量
    /// </summary>
    /// <param name="num"></param>
    public void AddCoinNumber(int num)
    {
        PlayerPrefsKey.AddGameCoins(num);
    }

    /// <summary>
    /// 存储获得的金币的数量
    /// </summary>
    /// <param name="num"></param>
    public void setCoinCountNumber(int num)
    {

        CommonDataBubble.current_coin_number = num;

        PlayerPrefs.SetInt("Paopao_count_coin_number", num);
    }


    public void setHeartNumber(int num)
    {

        PlayerPrefs.SetInt("Paopao_count_heart_number", num);

        CommonDataBubble.current_heart_num = num;
    }

    /// <summary>
    /// 存储 每一级获取的星星的数量
    /// </summary>
    /// <param name="level"></param>
    /// <param name="star"></param>
    public void setLevelStar(int level, int star)
    {
        PlayerPrefs.SetInt("Paopao_level_star" + level, star);
    }

    public int getLevelStar(int level)
    {
        int star = PlayerPrefs.GetInt("Paopao_level_star" + level, 0);
        return star;
    }

    /// <summary>
    /// Writes the refill timestamp as "month-secondsInMonth". When current is 5 it records the
    /// present time. Otherwise, only num == 8 advances the stored seconds by one heart period,
    /// G.every_heart_time minutes. If that period were 30, "3-100000" would become "3-101800". Any
    /// other call leaves the stored value as it is.
    /// </summary>
    public void setHrartTime(int current, int num)
    {
        string value = string.Empty;
        int month = System.DateTime.Now.Month;
        int day = System.DateTime.Now.Day;
        int hour = System.DateTime.Now.Hour;
        int minute = System.DateTime.Now.Minute;
        int second = System.DateTime.Now.Second;
        if (current == 5)
        {
            value = month + "-" + timeChangeToSecond(day, hour, minute, second);
        }
        else if (num == 8)
        {
            string oldValue = getHeartTime();
            string[] arraystr = oldValue.Split('-');
            // The default "0" contains no '-', so a timer that was never written makes this a
            // no-op.
            if (arraystr.Length <= 1)
            {
                return;
            }
            int oldMonth = int.Parse(arraystr[0]);
            int oldSecond = int.Parse(arraystr[1]);
            value = oldMonth + "-" + (oldSecond + G.every_heart_time * 60);
        }
        else
        {
            return;
        }
        PlayerPrefs.SetString("Paopao_heart_time", value);
    }

    public string getHeartTime()
    {

        string value = PlayerPrefs.GetString("Paopao_heart_time", "0");

        return value;
    }

    //获得当前泡泡数增加剩余时间
    public int getSurplusTime()
    {
        int num = 0;
        num = getHeartNumber();
        if (num == 5)
        {
            return 0;
        }
        int allTime = 0;
        int month = System.DateTime.Now.Month;
        int day = System.DateTime.Now.Day;
        int hour = System.DateTime.Now.Hour;
        int minute = System.DateTime.Now.Minute;
        int second = System.DateTime.Now.Second;

        int currentTime = timeChangeToSecond(day, hour, minute, second);
        string oldValue = getHeartTime();

        string[] arraystr = oldValue.Split('-');
        if (arraystr.Length <= 1)
        {
            return 0;
        }
        int oldMonth = int.Parse(arraystr[0]);
        int oldSecond = int.Parse(arraystr[1]);

        //如果改变了月份则直接将当前泡泡数量设置最大值
        if (month != oldMonth)
        {
            setHeartNumber(5);
        }
        else
        {
            allTime = currentTime - oldSecond;
            int fullHeartNumber = 5 - CommonDataBubble.current_heart_num;
            for (int i = 1; i <= fullHeartNumber; i++)
            {
                if (allTime >= i * 60 * G.every_heart_time)
                {
                    AddHeartNumber(1);
                    // After the heart is added, the timer moves forward one period. If that heart
                    // filled the count to 5, the current == 5 branch wins instead and restamps the
                    // present time.
                    setHrartTime(getHeartNumber(), 8);
                    break;

                }
            }
            allTime = 60 * G.every_heart_time * (5 - CommonDataBubble.current_heart_num) - allTime;
        }

        return allTime;

    }

    //时间格式转化为秒，用于判断泡泡数量
    public int timeChangeToSecond(int day, int hour, int minute, int second)
    {
        int allSecond = second + minute * 60 + hour * 3600 + day * 24 * 3600;
        return allSecond;
    }

    //得分处理
    public int getCanAddCoin(int current_star, int laststar)
    {
        int addCoin = 0;
        if (current_star > laststar)
        {
            if (laststar == 0)
            {
                if (current_star - laststar == 1)
                {
                    addCoin = 20;
                }
                else if (current_star - laststar == 2)
                {
                    addCoin = 30;
                }
                else if (current_star - laststar == 3)
                {
                    addCoin = 50;
                }
            }
            else if (laststar == 1)
            {
                if (current_star - laststar == 1)
                {
                    addCoin = 10;
                }
                else if (current_star - laststar == 2)
                {
                    addCoin = 30;
                }
            }
            else if (laststar == 2)
            {
                if (current_star - laststar == 1)
                {
                    addCoin = 20;
                }
            }
        }

        return addCoin;
    }

    #region 颜色炸弹的数量
    public int getNumClourBull()
    {
        int num = PlayerPrefs.GetInt("Paopao_clour_num", 0);
        //获取推出应用前最后一次获得颜色炸弹的数量
        CommonDataBubble.current_clourbull_num = num;
        return num;
    }

    /// <summary>
    /// price goes to the coins unclamped, and a negative price deducts. num is added to the cached
    /// count rather than to a fresh read, so getNumClourBull should have loaded it first. The count
    /// never goes below 0.
    /// </summary>
    public void setNumClourBull(int num, int price)
    {
        //增加金币
        AddCoinNumber(price);
        //增加或减少颜色炸弹数量
        CommonDataBubble.current_clourbull_num += num;
        //如果商品数量小于0，则只把数量设为0，不减数量；
        if (CommonDataBubble.current_clourbull_num < 0)
            CommonDataBubble.current_clourbull_num = 0;

        PlayerPrefs.SetInt("Paopao_clour_num", CommonDataBubble.current_clourbull_num);


    }

    /// <summary>
    /// Overwrites the colour bomb count outright and does not touch the coins.
    /// </summary>
    public void setNativeNumClourBull(int num)
    {
        //增加或减少颜色炸弹数量
        CommonDataBubble.current_clourbull_num = num;

        PlayerPrefs.SetInt("Paopao_clour_num", CommonDataBubble.current_clourbull_num);


    }
    #endregion

    /// <summary>
    /// 泡泡数量
    /// </summary>
    /// <returns></returns>
    public int getNumCleanBull()
    {
        int num = PlayerPrefs.GetInt("Paopao_clean_num", 0);
        //获取推出应用前最后一次获得 数量
        CommonDataBubble.current_cleanbull_num = num;
        return num;
    }

    /// <summary>
    /// Works the same way as setNumClourBull for the clean-ball count: the price changes the coins,
    /// the count is added to the cached value and clamped at 0, and the result is saved.
    /// </summary>
    public void setNumCleanBull(int num, int price)
    {
        //增加金币
        AddCoinNumber(price);
        //增加或减少数量
        CommonDataBubble.current_cleanbull_num += num;
        //如果商品数量小于0，则只把数量设为0，不减数量；
        if (CommonDataBubble.current_cleanbull_num < 0)
            CommonDataBubble.current_cleanbull_num = 0;

        PlayerPrefs.SetInt("Paopao_clean_num", CommonDataBubble.current_cleanbull_num);


    }

    public void setNativeNumCleanBull(int num)
    {
        CommonDataBubble.current_cleanbull_num = num;

        PlayerPrefs.SetInt("Paopao_clean_num", CommonDataBubble.current_cleanbull_num);


    }

    public int getLevelNumber()
    {

        int levelPass = PlayerPrefs.GetInt("Paopao_level_name", 0);

        return levelPass;
    }

    /// <summary>
    /// The unlocked level only moves upward, and never past G.GameMaxLevel. If the stored value is
    /// 10, a call with 8 is ignored.
    /// </summary>
    public void setLevelNumber(int level)
    {

        int levelPass = getLevelNumber();

        if (level > levelPass && level <= G.GameMaxLevel)
        {
            PlayerPrefs.SetInt("Paopao_level_name", level);
        }
    }

    #region BubbleIslands
    /// <summary>
    /// 三个任务随机出现的数量
    /// </summary>
    /// <returns></returns>
    public int getRainbowNumber()
    {
        int count = PlayerPrefs.GetInt("TaskRainNumber", 0);

        return count;
    }
    /// <summary>
    /// Each task setter adds one to its own counter, and a counter that has never been saved starts
    /// from 0.
    /// </summary>
    public void setRainbowNumber()
    {
        int count = PlayerPrefs.GetInt("TaskRainNumber", 0) + 1;
        PlayerPrefs.SetInt("TaskRainNumber", count);
    }

    public int getCleanNumber()
    {
        int count = PlayerPrefs.GetInt("TaskCleanNumber", 0);

        return count;
    }
    public void setCleanNumber()
    {
        int count = PlayerPrefs.GetInt("TaskCleanNumber", 0) + 1;
        PlayerPrefs.SetInt("TaskCleanNumber", count);
    }

    public int getExchangeNumber()
    {
        int count = PlayerPrefs.GetInt("TaskExchangeNumber", 0);

        return count;
    }
    public void setExchangeNumber()
    {
        int count = PlayerPrefs.GetInt("TaskExchangeNumber", 0) + 1;
        PlayerPrefs.SetInt("TaskExchangeNumber", count);
    }
    /// <summary>
    /// 射击任务
    /// </summary>
    public int getShootNumber()
    {
        int count = PlayerPrefs.GetInt("TaskShootNumber", 0);

        return count;
    }
    public void setShootNumber()
    {
        int count = PlayerPrefs.GetInt("TaskShootNumber", 0) + 1;
        PlayerPrefs.SetInt("TaskShootNumber", count);
    }

    /// <summary>
    /// 风车任务
    /// </summary>
    public int getBatterNumber()
    {
        int count = PlayerPrefs.GetInt("TaskBatterNumber", 0);

        return count;
    }
    public void setBatterNumber()
    {
        int count = PlayerPrefs.GetInt("TaskBatterNumber", 0) + 1;
        PlayerPrefs.SetInt("TaskBatterNumber", count);
    }
    #endregion

    public void SetRateLevel(int levelNumber)
    {
        PlayerPrefs.SetInt("RateLevel", levelNumber);
    }

    public int GetRateLevel()
    {
        return PlayerPrefs.GetInt("RateLevel", 0);
    }
}
