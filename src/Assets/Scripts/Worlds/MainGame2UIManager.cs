/*
 * Runs a six-round naming quiz: each round shows an animal name and a row of animal icons, and the
 * player must pick the matching icon. InitUI builds each round and is restarted after a correct
 * pick. ChooseAnimal handles picks, moving the cursor and scale tweens through ChangeAnimal and
 * UpdateUI. inputBlock stays set while a round is being built or after a correct answer. After the
 * last round a finish panel appears and PlayAd may open an ad popup.
 */
using UnityEngine;

public class MainGame2UIManager : UIManagerBase
{
    /// <summary>
    /// Instantiates the prefab under the UI root and calls Init, which starts round one.
    /// </summary>
    public static MainGame2UIManager ShowMainGameUI()
    {
        var ui = NGUITools.AddChild(GameManager.UIRoot, Resources.Load<GameObject>(PathTools.GetPathByUIType(UI_Prefab_Type_Enum.UI_Prefab_Type_MainGame2UI)));
        ui.name = "MainGame2UIPanel";

        var script = ui.GetComponent<MainGame2UIManager>();
        script.Init();
        return script;
    }

    public UISprite[] animalSprites;
    public TweenScale[] animalTs;
    public TweenScale[] wrongTs;
    public TweenPosition selectTp;
    public TweenScale correctAnswerTs;
    public TweenScale levelTs;

    protected KeyCode DPAD_CENTER = (KeyCode)10;

    private System.Collections.Generic.List<int> animalIndexList = new System.Collections.Generic.List<int>();
    private System.Collections.Generic.List<int> usedAnimalIndexList = new System.Collections.Generic.List<int>();

    private int level = 0;
    private int correctAnimalIndex;
    private int correctAnswerIndex;
    private int animalIndex;
    private int lastAnimalIndex;
    private bool inputBlock = false;
    private bool isVictory = false;

    protected override void Init()
    {
        StartCoroutine(InitUI(0f));

        base.Init();
    }

    /// <summary>
    /// Icons shown per round; its length of six is the number of rounds. Values must not exceed
    /// five, because only five slots animal1 to animal5 exist. Each value must also be smaller than
    /// the world's animal count, since wrong animals are drawn without repeats.
    /// </summary>
    private int[] questionCountArray = new int[] { 3, 3, 4, 4, 5, 5 };

    /// <summary>
    /// level is incremented before the check, so it is 1-based during a round; on the seventh call
    /// the finish panel shows and the coroutine stops without waiting.
    /// </summary>
    private System.Collections.IEnumerator InitUI(float time)
    {
        level++;
        if (level > questionCountArray.Length)
        {
            inputBlock = true;
            isVictory = true;
            this["finishlabel"].Set("[FFF800]" + GameManager.Instance.GetGameData().areaNameArray[GameManager.WorldIndex - 1] + "[-]动物已经成了你的伙伴");
            this["finish"].target.gameObject.SetActive(true);
            PlayAd();
            yield break;
        }

        yield return new WaitForSeconds(time);

        correctAnswerTs.ResetToBeginning();

        //初始化动物数据
        animalIndexList.Clear();

        // 选取正确动物索引
        correctAnimalIndex = UnityEngine.Random.Range(1, GameManager.AnimalCountArray[GameManager.WorldIndex - 1] + 1);
        // Redraws until the animal has not been the answer in an earlier round, so the world must
        // have more animals than rounds played.
        while (usedAnimalIndexList.Contains(correctAnimalIndex))
        {
            correctAnimalIndex = UnityEngine.Random.Range(1, GameManager.AnimalCountArray[GameManager.WorldIndex - 1] + 1);
        }
        usedAnimalIndexList.Add(correctAnimalIndex);

        // 选取错误动物索引
        var tempIndexList = new System.Collections.Generic.List<int>();
        var count = 0;
        for (int i = 1; i <= GameManager.AnimalCountArray[GameManager.WorldIndex - 1]; i++)
        {
            if (i != correctAnimalIndex)
            {
                tempIndexList.Add(i);
            }
        }
        // For example, level 3 gives questionCountArray[2] = 4 wrong animals drawn, each removed
        // from the pool so none repeats.
        count = questionCountArray[level - 1];
        while (count > 0)
        {
            var randomIndex = Random.Range(0, tempIndexList.Count);
            var animalIndex = tempIndexList[randomIndex];
            tempIndexList.Remove(animalIndex);
            animalIndexList.Add(animalIndex);
            count--;
        }

        // One random slot is overwritten with the correct animal. Because the pool excluded it,
        // exactly one slot holds it: [7,2,9,4] with correctAnswerIndex 2 becomes [7,2,c,4].
        correctAnswerIndex = UnityEngine.Random.Range(0, animalIndexList.Count);
        animalIndexList[correctAnswerIndex] = correctAnimalIndex;

        this["name"].Set(GameManager.Instance.GetGameData().animalNameArray[GameManager.WorldIndex - 1][correctAnimalIndex - 1]);
        this["questionIndex"].Set("第" + level + "/" + questionCountArray.Length + "题");

        levelTs.ResetToBeginning();
        levelTs.PlayForward();

        //初始化UI对象
        for (int i = 1; i <= 5; i++)
        {
            if (i <= questionCountArray[level - 1])
            {
                this["animal" + i].target.gameObject.SetActive(true);
                // Sprite names pad the animal number to two digits: world 2, animal 7 gives
                // "2_07"; animal 12 gives "2_12".
                this["icon" + i].Set(GameManager.WorldIndex + "_" + (animalIndexList[i - 1] < 10 ? "0" + animalIndexList[i - 1] : animalIndexList[i - 1].ToString()));
                animalSprites[i - 1].MakePixelPerfect();
                this["scale" + i].Set(GameManager.Instance.GetGameData().animalScaleArray[GameManager.WorldIndex - 1][animalIndexList[i - 1] - 1]);
            }
            else
            {
                this["animal" + i].target.gameObject.SetActive(false);
            }
            this["wrong" + i].target.gameObject.SetActive(false);
            // Slot 1 starts at full size and the others at 0.85, matching the cursor that starts
            // on slot 0.
            animalTs[i - 1].transform.localScale = i == 1 ? Vector3.one : Vector3.one * 0.85f;
        }

        this["grid"].Set(true);

        yield return new WaitForSeconds(0.1f);

        animalTs[0].transform.localScale = Vector3.one;

        selectTp.enabled = false;
        // The cursor sits at half the slot's x and at y 40, the same formula UpdateUI uses for its
        // tween target.
        this["select"].Set(new Vector3(this["animal1"].target.transform.localPosition.x / 2, 40));

        //可进行选择
        this["select"].target.gameObject.SetActive(true);
        animalIndex = 0;

        this["correctAnswer"].Set("答对啦!没错我就是[FFF800]" + GameManager.Instance.GetGameData().animalNameArray[GameManager.WorldIndex - 1][correctAnimalIndex - 1] + "[-]");

        // Input is unblocked only after the round is fully set up, so picks made during the
        // transition are ignored.
        inputBlock = false;
    }

    protected void Update()
    {
    }

    /// <summary>
    /// Tweens the cursor from its current spot to the slot at animalIndex, shrinks the slot at
    /// lastAnimalIndex to 0.85 and grows the new one to full size.
    /// </summary>
    private void UpdateUI()
    {
        // 移动光圈
        selectTp.from = this["select"].target.transform.localPosition;
        selectTp.to = new Vector3(this["animal" + (animalIndex + 1)].target.transform.localPosition.x / 2, 40);
        selectTp.ResetToBeginning();
        selectTp.PlayForward();

        // 改变缩放大小
        animalTs[lastAnimalIndex].from = Vector3.one;
        animalTs[lastAnimalIndex].to = Vector3.one * 0.85f;
        animalTs[lastAnimalIndex].ResetToBeginning();
        animalTs[lastAnimalIndex].PlayForward();

        animalTs[animalIndex].from = Vector3.one * 0.85f;
        animalTs[animalIndex].to = Vector3.one;
        animalTs[animalIndex].ResetToBeginning();
        animalTs[animalIndex].PlayForward();
    }

    private void ChangeAnimal(int index)
    {
        // The previous slot is saved first so UpdateUI can shrink it.
        lastAnimalIndex = animalIndex;
        animalIndex = index;
        UpdateUI();
        GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UIClick);
    }

    public void ChooseAnimal(string index)
    {
        if (inputBlock)
            return;

        // The string is a 0-based slot number. The cursor moves before the answer is checked, so
        // it follows wrong picks too.
        ChangeAnimal(int.Parse(index));
        if (animalIndex == correctAnswerIndex)
        {
            //正确
            correctAnswerTs.ResetToBeginning();
            correctAnswerTs.PlayForward();
            this["select"].target.gameObject.SetActive(false);
            inputBlock = true;
            // Input stays blocked through the two-second wait until the next round's InitUI clears
            // it.
            StartCoroutine(InitUI(2f));
            GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UISelectRight);
        }
        else
        {
            //错误
            this["wrong" + (animalIndex + 1)].target.gameObject.SetActive(true);
            wrongTs[animalIndex].ResetToBeginning();
            wrongTs[animalIndex].PlayForward();
            GameManager.Instance.GetAudioManager().PlayAudio(Audio_Type_Enum.Audio_Type_UISelectWrong);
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
        // Checks the keys map2 to map7 in order. The first one still at 0 (GetInt returns 0 for a
        // missing key) is stored in TempWorldIndex, and the ad popup's callback sets that key to
        // 1. At most one popup opens per call.
        for (int i = 2; i <= 7; i++)
        {
            if (PlayerPrefs.GetInt("map" + i) == 0)
            {
                GameManager.TempWorldIndex = i;
                AdPopup.ShowAdPopup(() =>
                {
                    // The callback reads TempWorldIndex when it runs, not the loop variable.
                    PlayerPrefs.SetInt("map" + GameManager.TempWorldIndex, 1);
                });

                return;
            }
        }
    }
}
