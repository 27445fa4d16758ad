/*
 * Tells whether a string contains any word from a line-per-word text asset. It builds a trie of
 * nested dictionaries from the lines and walks it from every start position of the string.
 * CheckName rebuilds the trie on each call and scans with match type 2, which keeps walking after
 * a word ends. Awake stores only the first instance in Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour
{
    public static Test Instance;

    public TextAsset txt;


    void Awake() {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start() {


    }

    // Update is called once per frame
    void Update() {

    }
    public bool CheckName(string str) {
        HashSet<string> keyWordSet = ReadTxtByLine(txt);

        Dictionary<object, object> wordMap = AddBadWordToHashMap(keyWordSet);
        var k = GetBadWord(str, 2, wordMap);
        Debug.Log("结果：" + k);
        return k;
    }
    private HashSet<string> ReadTxtByLine(TextAsset file) {
        // Splitting on both characters turns each \r\n break into an empty entry; the empty string
        // adds nothing to the trie because its loop never runs.
        var strings = file.text.Split('\n', '\r');
        HashSet<string> keyWordSet = new HashSet<string>();
        if (strings != null) {
            foreach (var s in strings) {
                keyWordSet.Add(s);
            }
        }
        return keyWordSet;

    }
    /// <summary>
    /// Each node maps one-character strings to child nodes and holds "isEnd" as "0" or "1"; words
    /// "ab" and "abc" give a("0")→b("1")→c("1").
    /// </summary>
    private Dictionary<object, object> AddBadWordToHashMap(HashSet<string> keyWordSet) {
        Dictionary<object, object> wordMap = new Dictionary<object, object>(keyWordSet.Count);
        Dictionary<object, object> map = null;
        Dictionary<object, object> newWordMap = null;
        foreach (string key in keyWordSet) {
            map = wordMap;
            char[] chars = key.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                char keyChar = chars[i];
                if (map.ContainsKey(keyChar.ToString())) {//包含敏感字的key 则获取map继续循环，不包含则把敏感字添加到map中
                    map = (Dictionary<object, object>)map[keyChar.ToString()];
                } else {
                    newWordMap = new Dictionary<object, object>();
                    newWordMap.Add("isEnd", "0");
                    map.Add(keyChar.ToString(), newWordMap);
                    map = newWordMap;
                }
                if (i == chars.Length - 1) {
                    if (map.ContainsKey("isEnd")) {
                        map.Remove("isEnd");
                    }
                    // This replaces a "0" left when the node was first made as a prefix of a
                    // longer word.
                    map.Add("isEnd", "1");
                }

            }

        }
        return wordMap;

    }
    public bool GetBadWord(string txt, int matchType, Dictionary<object, object> wordMap) {
        for (int i = 0; i < txt.Length; i++) {
            int length = CheckBadWord(txt, i, matchType, wordMap);//判断是否包含敏感字符
            if (length > 0) {
                return true;
            }

        }
        return false;
    }
    private int CheckBadWord(string txt, int beginIndex, int matchType, Dictionary<object, object> wordMap) {
        bool flag = false;//敏感词结束标识位
        int matchLength = 0;
        char word = '0';
        Dictionary<object, object> map = wordMap;
        char[] chars = txt.ToCharArray();
        // With the word "ab" and text "xaby", the walk from index 1 finds 'a' and 'b', which ends
        // a word; type 2 goes on, 'y' is absent, and 2 is returned.
        for (int i = beginIndex; i < chars.Length; i++) {
            word = chars[i];
            //判断该字是否存在于敏感词库中
            if (!map.ContainsKey(word.ToString())) {
                break;
            }
            map = (Dictionary<object, object>)map[word.ToString()];
            matchLength++;
            if (map.ContainsKey("isEnd")) {
                string isEnd = (string)map["isEnd"];
                if ("1".Equals(isEnd)) {
                    flag = true;
                    //匹配规则为最小匹配，则直接跳出循环
                    if (1 == matchType) {
                        break;
                    }
                }

            }
        }
        // A walk matching only a prefix, such as "a", returns 0.
        if (!flag) {
            matchLength = 0;
        }
        return matchLength;

    }
}
