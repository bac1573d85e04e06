/*
 * Converts a string to toneless pinyin one character at a time. The static constructor encodes the
 * first character of each table entry to its two-byte GB2312 code and keeps codes and syllables in
 * parallel lists in table order. That order must ascend for the binary search in Get. Get encodes
 * each character the same way, keeps it unchanged when its code lies outside the table's range,
 * and otherwise takes the syllable of the nearest entry at or below it.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Pinyin without tones, for telling homophones apart from wrong characters. GB2312 orders its
/// 3,755 level-one characters by pinyin, so the table holds the first character of each syllable;
/// a character's syllable is that of the last first character at or before it.
/// </summary>
public static class PinYinConverter
{
    /// <summary>
    /// Entries are separated by single spaces. Each is one character followed directly by its
    /// syllable, and the entries must run in ascending code order.
    /// </summary>
    const string table =
        "啊a 埃ai 鞍an 肮ang 凹ao 芭ba 白bai 斑ban 邦bang 苞bao 杯bei 奔ben 崩beng 逼bi 鞭bian 标biao 鳖bie 彬bin 兵bing 玻bo 捕bu 擦ca 猜cai 餐can " +
        "苍cang 操cao 厕ce 层ceng 插cha 拆chai 搀chan 昌chang 超chao 车che 郴chen 撑cheng 吃chi 充chong 抽chou 初chu 揣chuai 川chuan 疮chuang 吹chui 春chun 戳chuo 疵ci 聪cong " +
        "凑cou 粗cu 蹿cuan 摧cui 村cun 磋cuo 搭da 呆dai 耽dan 当dang 刀dao 德de 蹬deng 堤di 颠dian 碉diao 跌die 丁ding 丢diu 东dong 兜dou 督du 端duan 堆dui " +
        "墩dun 掇duo 蛾e 恩en 而er 发fa 藩fan 坊fang 菲fei 芬fen 丰feng 佛fo 否fou 夫fu 噶ga 该gai 干gan 冈gang 篙gao 哥ge 给gei 根gen 耕geng 工gong " +
        "钩gou 辜gu 刮gua 乖guai 棺guan 光guang 瑰gui 辊gun 锅guo 哈ha 骸hai 酣han 夯hang 壕hao 呵he 嘿hei 痕hen 哼heng 轰hong 喉hou 呼hu 花hua 槐huai 欢huan " +
        "荒huang 灰hui 荤hun 豁huo 击ji 嘉jia 歼jian 僵jiang 蕉jiao 揭jie 巾jin 荆jing 炯jiong 揪jiu 鞠ju 捐juan 撅jue 均jun 喀ka 开kai 刊kan 康kang 考kao 坷ke " +
        "肯ken 坑keng 空kong 抠kou 枯ku 夸kua 块kuai 宽kuan 匡kuang 亏kui 坤kun 括kuo 垃la 莱lai 蓝lan 琅lang 捞lao 勒le 雷lei 棱leng 厘li 俩lia 联lian 粮liang " +
        "撩liao 列lie 琳lin 玲ling 溜liu 龙long 楼lou 芦lu 驴lv 峦luan 掠lve 抡lun 萝luo 妈ma 埋mai 瞒man 芒mang 猫mao 么me 玫mei 门men 萌meng 眯mi 棉mian " +
        "苗miao 蔑mie 民min 明ming 谬miu 摸mo 谋mou 拇mu 拿na 氖nai 南nan 囊nang 挠nao 呢ne 馁nei 嫩nen 能neng 妮ni 蔫nian 娘niang 鸟niao 捏nie 您nin 柠ning " +
        "牛niu 脓nong 奴nu 女nv 暖nuan 虐nve 挪nuo 哦o 欧ou 啪pa 拍pai 攀pan 乓pang 抛pao 呸pei 喷pen 砰peng 坯pi 篇pian 飘piao 撇pie 拼pin 乒ping 坡po " +
        "剖pou 扑pu 期qi 掐qia 牵qian 枪qiang 橇qiao 切qie 钦qin 青qing 琼qiong 秋qiu 趋qu 圈quan 缺que 裙qun 然ran 瓤rang 饶rao 惹re 壬ren 扔reng 日ri 戎rong " +
        "揉rou 茹ru 软ruan 蕊rui 闰run 若ruo 撒sa 腮sai 三san 桑sang 搔sao 瑟se 森sen 僧seng 莎sha 筛shai 珊shan 墒shang 梢shao 奢she 砷shen 声sheng 师shi 收shou " +
        "蔬shu 刷shua 摔shuai 栓shuan 霜shuang 谁shui 吮shun 说shuo 斯si 松song 搜sou 苏su 酸suan 虽sui 孙sun 蓑suo 塌ta 胎tai 坍tan 汤tang 掏tao 特te 藤teng 梯ti " +
        "天tian 挑tiao 贴tie 厅ting 通tong 偷tou 凸tu 湍tuan 推tui 吞tun 拖tuo 挖wa 歪wai 豌wan 汪wang 威wei 瘟wen 嗡weng 挝wo 巫wu 昔xi 瞎xia 掀xian 相xiang " +
        "萧xiao 楔xie 薪xin 星xing 兄xiong 休xiu 墟xu 轩xuan 靴xue 勋xun 压ya 焉yan 殃yang 邀yao 椰ye 一yi 茵yin 英ying 哟yo 拥yong 幽you 迂yu 鸳yuan 曰yue " +
        "耘yun 匝za 栽zai 咱zan 赃zang 遭zao 责ze 贼zei 怎zen 增zeng 扎zha 摘zhai 瞻zhan 樟zhang 招zhao 遮zhe 珍zhen 蒸zheng 芝zhi 中zhong 舟zhou 珠zhu 抓zhua 拽zhuai " +
        "专zhuan 桩zhuang 椎zhui 谆zhun 捉zhuo 兹zi 鬃zong 邹zou 租zu 钻zuan 嘴zui 尊zun 昨zuo";

    static readonly Encoding gb2312;

    /// <summary>
    /// codes[k] and syllables[k] come from the same entry; BinarySearch on codes assumes ascending
    /// order and gives meaningless indexes otherwise.
    /// </summary>
    static readonly List<int> codes = new List<int>();

    static readonly List<string> syllables = new List<string>();

    static PinYinConverter()
    {
        // GB2312 is not among the encodings .NET provides by default; registering the code-pages
        // provider lets GetEncoding find it.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        gb2312 = Encoding.GetEncoding("GB2312");
        foreach (string entry in table.Split(' '))
        {
            codes.Add(Code(entry[0]));
            syllables.Add(entry.Substring(1));
        }
    }

    /// <summary>
    /// Combines the two bytes into one number, high byte first, so codes compare in byte order:
    /// bytes 0xB0 and 0xA1 give 0xB0 &lt;&lt; 8 | 0xA1 = 0xB0A1. A character that does not encode
    /// to exactly two bytes, such as an ASCII letter, gives -1.
    /// </summary>
    static int Code(char c)
    {
        byte[] b = gb2312.GetBytes(c.ToString());
        return b.Length == 2 ? b[0] << 8 | b[1] : -1;
    }

    /// <summary>
    /// The pinyin of each level-one Chinese character of s; other characters stay as they are.
    /// </summary>
    public static string Get(string s)
    {
        StringBuilder result = new StringBuilder();
        foreach (char c in s)
        {
            int code = Code(c);
            // Codes below the first entry, -1 included, and codes above 0xD7F9 are appended
            // unchanged.
            if (code < codes[0] || code > 0xD7F9)
            {
                result.Append(c);
                continue;
            }
            // An exact match returns the entry's index. Otherwise BinarySearch returns the bitwise
            // complement of the next larger entry's index, so a code between entries 2 and 3 gives
            // ~3, and ~i - 1 = 2 picks the entry below. The range check above keeps ~i - 1 from
            // reaching -1.
            int i = codes.BinarySearch(code);
            result.Append(syllables[i < 0 ? ~i - 1 : i]);
        }
        return result.ToString();
    }
}
