/*
 * Runs a six-round memory card game: each round deals face-down cards holding pairs of animals,
 * and the player flips two at a time to find matches. InitUI deals the round. ChooseAnimal flips
 * cards and, on the second flip, starts CalcResult, which keeps or turns back the pair. When every
 * card is matched, InitUI is restarted. Cards are indexed as rowIndex * 2 + columnIndex, where
 * rowIndex is the horizontal position and columnIndex 0 is the top card and 1 the bottom.
 */
using UnityEngine;

public class MainGame3UIManager : UIManagerBase
{
    /// <summary>
    /// Instantiates the prefab under the UI root and calls Init, which deals round one.
    /// </summary>
    public static MainGame3UIManager ShowMainGameUI()
    {
        var ui = NGUITools.AddChild(GameManager.UIRoot, Resources.Load<GameObject>(PathTools.GetPathByUIType(UI_Prefab_Type_Enum.UI_Prefab_Type_MainGame3UI)));
        ui.name = "MainGame3UIPanel";

        var script = ui.GetComponent<MainGame3UIManager>();
        script.Init();
        return script;
    }

    public GameObject[] cardArray;
    public GameObject[] cardOpenArray;
    public GameObject[] cardCloseArray;
    public UISprite[] animalSprites;
    public UILabel[] animalNames;
    public UISprite[] animalColorSprites;
    public TweenPosition selectTp;
    public TweenScale correctAnswerTs;
    public TweenScale levelTs;
    public TweenRotation[] cardopen;
    public TweenRotation[] cardclose;

    protected KeyCode DPAD_CENTER = (KeyCode)10;

    public System.Collections.Generic.List<int> animalIndexList = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<bool> animalSelectedList = new System.Collections.Generic.List<bool>();
    public System.Collections.Generic.List<int> animalCurSelectedList = new System.Collections.Generic.List<int>();

    private System.Collections.Generic.Dictionary<int, Color> animalDic = new System.Collections.Generic.Dictionary<int, Color>();

    private int level = 0;
    public int rowIndex;
    public int columnIndex;
    public int firstSelectIndex;
    public int secondSelectIndex;
    public int selectCount;
    private bool inputBlock = false;
    private bool isVictory = false;

    protected override void Init()
    {
        StartCoroutine(InitUI(0f));

        base.Init();
    }

    /// <summary>
    /// Cards per round; each value is even because cards come in pairs. Each value must not exceed
    /// the lengths of the card and tween arrays, and half of it must not exceed the world's animal
    /// count.
    /// </summary>
    private int[] questionCountArray = new int[] { 4, 4, 6, 6, 8, 8 };

    private System.Collections.IEnumerator InitUI(float time)
    {
        // level is 1-based during a round; on the seventh call the finish panel shows and no cards
        // are dealt.
        level++;
        if (level > questionCountArray.Length)
        {
            inputBlock = true;
            isVictory = true;
            this["finishlabel"].Set("你的记忆力超越了[FFF800]" + GameManager.Instance.GetGameData().areaNameArray[GameManager.WorldIndex - 1] + "[-]之颠");
            this["finish"].target.gameObject.SetActive(true);
            PlayAd();
            yield break;
        }

        // On later rounds, the open and close tweens are reversed for as many cards as the new
        // round uses. The open tween reverses immediately and the close tween after 0.15 s, so the
        // cards are face down again before dealing.
        if (time != 0)
        {
            for (int i = 0; i < questionCountArray[level - 1]; i++)
            {
                cardopen[i].delay = 0;
                cardopen[i].PlayReverse();
                cardclose[i].delay = 0.15f;
                cardclose[i].PlayReverse();
            }
        }

        yield return new WaitForSeconds(time);

        correctAnswerTs.ResetToBeginning();

        this["questionIndex"].Set("第" + level + "/" + questionCountArray.Length + "题");

        levelTs.ResetToBeginning();
        levelTs.PlayForward();

        animalIndexList.Clear();
        animalSelectedList.Clear();
        animalDic.Clear();

        // 选取动物索引
        var tempIndexList = new System.Collections.Generic.List<int>();
        for (int i = 1; i <= GameManager.AnimalCountArray[GameManager.WorldIndex - 1]; i++)
        {
            tempIndexList.Add(i);
        }
        var pairedIndexList = new System.Collections.Generic.List<int>();
        // Half as many distinct animals are drawn as there are cards, each added twice: six cards
        // give [a,a,b,b,c,c].
        var count = questionCountArray[level - 1] / 2;
        while (count > 0)
        {
            var randomIndex = Random.Range(0, tempIndexList.Count);
            var animalIndex = tempIndexList[randomIndex];
            tempIndexList.Remove(animalIndex);
            pairedIndexList.Add(animalIndex);
            pairedIndexList.Add(animalIndex);
            count--;
        }

        var shuffledIndexList = new System.Collections.Generic.List<int>();
        count = questionCountArray[level - 1];
        // Shuffles by removing random entries. Remove deletes the first equal value, which is
        // equivalent because pair entries are identical. It also adds one unmatched flag per card.
        while (count > 0)
        {
            var randomIndex = Random.Range(0, pairedIndexList.Count);
            var animalIndex = pairedIndexList[randomIndex];
            pairedIndexList.Remove(animalIndex);
            shuffledIndexList.Add(animalIndex);
            count--;
            animalSelectedList.Add(false);
        }

        animalIndexList.AddRange(shuffledIndexList);

        var colorIndex = 0;
        // 选取动物颜色
        for (int i = 0; i < cardArray.Length; i++)
        {
            if (i < questionCountArray[level - 1])
            {
                cardArray[i].SetActive(true);
                animalSprites[i].spriteName = GameManager.WorldIndex + "_" + (animalIndexList[i] < 10 ? "0" + animalIndexList[i] : animalIndexList[i].ToString());
                animalSprites[i].MakePixelPerfect();
                animalSprites[i].transform.localScale = GameManager.Instance.GetGameData().animalScaleArray[GameManager.WorldIndex - 1][animalIndexList[i] - 1];
                animalNames[i].text = GameManager.Instance.GetGameData().animalNameArray[GameManager.WorldIndex - 1][animalIndexList[i] - 1];
                // Both cards of a pair share one color through animalDic. Each new animal gets a
                // hue from its own quarter band: the first from 0 to 0.25, the second from 0.25 to
                // 0.5, and so on. With at most four pairs, the hues stay within 0 to 1.
                if (animalDic.ContainsKey(animalIndexList[i]))
                {
                    animalColorSprites[i].color = animalDic[animalIndexList[i]];
                }
                else
                {
                    colorIndex++;
                    animalColorSprites[i].color = Color.HSVToRGB(UnityEngine.Random.Range(0.25f * (colorIndex - 1), 0.25f * colorIndex), 150f / 255, 200f / 255);
                    animalDic.Add(animalIndexList[i], animalColorSprites[i].color);
                }
            }
            else
            {
                // Cards beyond this round's count are hidden.
                cardArray[i].SetActive(false);
            }
        }

        this["grid"].Set(true);

        yield return new WaitForSeconds(0.1f);

        // The cursor starts over card 0 at half its x and at y 60.
        this["select"].Set(new Vector3(cardArray[0].transform.localPosition.x / 2, 60));

        //可进行选择
        this["select"].target.gameObject.SetActive(true);
        // Selection state is reset for the new deal before input is unblocked.
        rowIndex = 0;
        columnIndex = 0;
        firstSelectIndex = 0;
        secondSelectIndex = 0;
        selectCount = 0;

        inputBlock = false;
    }

    protected void Update()
    {
    }

    private void UpdateUI()
    {
        // 移动光圈
        selectTp.from = this["select"].target.transform.localPosition;
        // The cursor's x comes from the top card of the pair at rowIndex; y is 60 for the top card
        // and -180 for the bottom.
        selectTp.to = new Vector3(cardArray[rowIndex * 2].transform.localPosition.x / 2, columnIndex == 0 ? 60 : -180);
        selectTp.ResetToBeginning();
        selectTp.PlayForward();
    }

    private void ChangeAnimalHorizontal(int direction)
    {
        // Wraps around within the round's pairs. With six cards, rows run 0 to 2, so -1 becomes 2
        // and 3 becomes 0.
        rowIndex += direction;
        if (rowIndex < 0)
        {
            rowIndex = questionCountArray[level - 1] / 2 - 1;
        }
        else if (rowIndex > questionCountArray[level - 1] / 2 - 1)
        {
            rowIndex = 0;
        }
        UpdateUI();
        GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
    }

    private void ChangeAnimalVertical()
    {
        columnIndex = columnIndex == 0 ? 1 : 0;
        UpdateUI();
        GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
    }

    public void ChooseAnimal(string index)
    {
        // Splits the card number into position: value 5 gives rowIndex 2 and columnIndex 1, which
        // map back to card 5. These fields are set before the inputBlock check, so they update
        // even when the pick is rejected.
        var value = int.Parse(index);
        rowIndex = value / 2 % 4;
        columnIndex = value % 2;

        if (inputBlock)
            return;

        // animalCurSelectedList stops the same card being picked twice in one turn;
        // animalSelectedList skips cards that are already matched.
        if (animalCurSelectedList.Contains(value))
            return;

        if (animalSelectedList[rowIndex * 2 + columnIndex])
        {
            return;
        }

        animalCurSelectedList.Add(value);

        // The close tween starts now and the open tween after 0.15 s, giving the flip. On the
        // second pick CalcResult runs to compare the pair.
        if (selectCount == 0)
        {
            //翻牌
            firstSelectIndex = rowIndex * 2 + columnIndex;
            cardclose[firstSelectIndex].delay = 0;
            cardclose[firstSelectIndex].PlayForward();
            cardopen[firstSelectIndex].delay = 0.15f;
            cardopen[firstSelectIndex].PlayForward();

            selectCount++;
        }
        else
        {
            //翻牌
            secondSelectIndex = rowIndex * 2 + columnIndex;
            cardclose[secondSelectIndex].delay = 0;
            cardclose[secondSelectIndex].PlayForward();
            cardopen[secondSelectIndex].delay = 0.15f;
            cardopen[secondSelectIndex].PlayForward();

            StartCoroutine(CalcResult());
        }

        GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UITurnCard);
    }

    private System.Collections.IEnumerator CalcResult()
    {
        // Input is blocked and selectCount reset at once, and the one-second wait keeps both faces
        // visible before the result.
        inputBlock = true;
        selectCount = 0;

        yield return new WaitForSeconds(1f);

        if (animalIndexList[firstSelectIndex] == animalIndexList[secondSelectIndex])
        {
            //匹配成功
            animalSelectedList[firstSelectIndex] = true;
            animalSelectedList[secondSelectIndex] = true;
            animalCurSelectedList.Clear();

            // The round ends only when no card remains unmatched. Input stays blocked until the
            // next InitUI clears it.
            if (!animalSelectedList.Contains(false))
            {
                //结束
                correctAnswerTs.ResetToBeginning();
                correctAnswerTs.PlayForward();
                this["select"].target.gameObject.SetActive(false);
                StartCoroutine(InitUI(2f));
            }
            else
            {
                inputBlock = false;
            }
        }
        else
        {
            //匹配失败，翻牌
            //翻牌
            cardopen[firstSelectIndex].delay = 0;
            cardopen[firstSelectIndex].PlayReverse();
            cardclose[firstSelectIndex].delay = 0.15f;
            cardclose[firstSelectIndex].PlayReverse();

            cardopen[secondSelectIndex].delay = 0;
            cardopen[secondSelectIndex].PlayReverse();
            cardclose[secondSelectIndex].delay = 0.15f;
            cardclose[secondSelectIndex].PlayReverse();

            yield return new WaitForSeconds(0.2f);
            inputBlock = false;
            animalCurSelectedList.Clear();
            GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UITurnCardWrong);
        }
    }

    public void BackToMenu()
    {
        // The main menu is opened before this panel closes.
        MainMenuUIManager.ShowMainMenuUI();

        Close();

        GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
    }

    public void PlayAd()
    {
        // Checks the keys map2 to map7 in order. The first one at 0 (the default for a missing
        // key) is stored in TempWorldIndex, and the ad popup's callback sets that key to 1. At
        // most one popup opens per call.
        for (int i = 2; i <= 7; i++)
        {
            if (PlayerPrefs.GetInt("map" + i) == 0)
            {
                GameManager.TempWorldIndex = i;
                AdPopup.ShowAdPopup(() =>
                {
                    PlayerPrefs.SetInt("map" + GameManager.TempWorldIndex, 1);
                });

                return;
            }
        }
    }
}
