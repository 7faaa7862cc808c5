/*
 * Collects every tagged UI element under the UI root into one dictionary, keyed by an enum parsed
 * from the object's name. Each element is also filed into a per-screen dictionary, found by
 * walking up its parents. SetCurUIScene copies one screen's elements into a working set and
 * registers their buttons; the activate, place, move and availability methods then act on that
 * set. Start must run first, because it builds the dictionaries and ends by deactivating every
 * element. Move, scale, rotate and fade each wrap the element's own coroutine in a Task and then
 * either wait for it or start it and return.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIElementManager : MonoBehaviour
{

    public UISceneEnum CurUIScene
    {
        get { return curUIScene; }
    }

    public float ElementMoveTime;
    public float FadeTime;
    public float ScaleTime;
    public float RotateTime;

    /// <summary>
    /// Holds every registered element; the per-screen dictionaries below hold the same UIElement
    /// references as values.
    /// </summary>
    public Dictionary<UIElementEnum, UIElement> UIElements;
    public Dictionary<UIElementEnum, UIElement> GameOverUIElements;
    public Dictionary<UIElementEnum, UIElement> InGameUIElements;
    public Dictionary<UIElementEnum, UIElement> MainMenuUIElements;
    public Dictionary<UIElementEnum, UIElement> ShopUIElements;
    public Dictionary<UIElementEnum, UIElement> SpeciesUIElements;
    public Dictionary<UIElementEnum, UIElement> ReviveUIElements;

    private UISceneEnum curUIScene;
    private GameObject curParentUIObject;
    /// <summary>
    /// The working set for the active screen: SetCurUIScene clears and refills it, and
    /// AddGenericElementsToCurUI can add to it.
    /// </summary>
    private Dictionary<UIElementEnum, UIElement> _curUIElements;

    public UIElement StarCounter;
    public UIElement ButtonBack;

    public float Destination2Distance = .65f;

    // Use this for initialization
    void Start()
    {
        // The dictionaries must exist before InitUIElements fills them.
        UIElements = new Dictionary<UIElementEnum, UIElement>();
        GameOverUIElements = new Dictionary<UIElementEnum, UIElement>();
        InGameUIElements = new Dictionary<UIElementEnum, UIElement>();
        MainMenuUIElements = new Dictionary<UIElementEnum, UIElement>();
        ShopUIElements = new Dictionary<UIElementEnum, UIElement>();
        SpeciesUIElements = new Dictionary<UIElementEnum, UIElement>();
        ReviveUIElements = new Dictionary<UIElementEnum, UIElement>();
        _curUIElements = new Dictionary<UIElementEnum, UIElement>();

        InitUIElements();
        InitGenericUIElements();

        // Every element starts inactive; a screen appears only after SetCurUIScene and
        // ActivateCurUIElements.
        DeactivateUIElements();
    }

    #region Init UIElements
    private void InitUIElements()
    {
        // The root is switched on first because GetComponentsInChildren, called without
        // includeInactive, skips inactive objects.
        Accessor.UIManager.SetActive(true);

        // The scan covers the root and all its descendants, but only objects with one of the five
        // tags are registered.
        foreach (var element in Accessor.UIManager.GetComponentsInChildren<Transform>())
        {
            if (element.CompareTag("UIElement")
                || element.CompareTag("UITextMeshElement")
                || element.CompareTag("UILeaderboardItem"))
                InitUIElement(element);

            else if (element.CompareTag("UIButtonSmall")
                || element.CompareTag("UIButtonBig"))
            {
                InitUIElement(element);
                // ElementAt(Count - 1) is read as the entry InitUIElement just added; at this
                // stage buttons go into the generic button dictionaries, not the current-screen
                // ones.
                CheckIfButton(UIElements.ElementAt(UIElements.Count - 1));
            }
        }
        // Buttons are scaled only after the scan has registered all of them.
        Accessor.UIButtonManagerScript.ScaleButtonsToDevice();
    }

    private void InitUIElement(Transform UIElement)
    {
        // The GameObject's name must parse exactly as a UIElementEnum member, because Enum.Parse
        // throws otherwise, and Add throws if two objects share a name.
        UIElements.Add(GetUIElementEnum(UIElement.name), UIElement.GetComponent<UIElement>());

        // The element is filed into its screen dictionary before InitElement runs on it.
        InitSceneElementLists(UIElements.ElementAt(UIElements.Count - 1));
        UIElements.ElementAt(UIElements.Count - 1).Value.InitElement();
    }

    private void DeactivateUIElements()
    {
        for (int i = 0; i < UIElements.Count; i++)
        {
            UIElements.ElementAt(i).Value.DeactivateUIElement();
        }
    }

    private void InitGenericUIElements()
    {
        // These two are found as direct children of this manager by name, outside the tagged scan.
        StarCounter = transform.FindChild("StarCounter").GetComponent<UIElement>();
        ButtonBack = transform.FindChild("ButtonBack").GetComponent<UIElement>();
    }

    private void InitSceneElementLists(KeyValuePair<UIElementEnum, UIElement> elementKVP)
    {
        // The search starts at the element's parent and climbs until a known screen root name
        // matches or the top is reached; an element with no such ancestor goes into no screen
        // dictionary. For example, an element under Panel under ShopSceneUI is passed over at
        // Panel and filed into ShopUIElements one step up.
        Transform parent = elementKVP.Value.transform.parent;
        bool isParentFound = false;

        while(parent != null && !isParentFound)
        {
            switch (parent.name)
            {
                case "GameOverUI":
                    GameOverUIElements.Add(elementKVP.Key, elementKVP.Value);
                    isParentFound = true;
                    break;
                case "InGameUI":
                    InGameUIElements.Add(elementKVP.Key, elementKVP.Value);
                    isParentFound = true;
                    break;
                case "MainMenuSceneUI":
                    MainMenuUIElements.Add(elementKVP.Key, elementKVP.Value);
                    isParentFound = true;
                    break;
                case "ShopSceneUI":
                    ShopUIElements.Add(elementKVP.Key, elementKVP.Value);
                    isParentFound = true;
                    break;
                case "SpeciesSceneUI":
                    SpeciesUIElements.Add(elementKVP.Key, elementKVP.Value);
                    isParentFound = true;
                    break;
                case "ReviveUI":
                    ReviveUIElements.Add(elementKVP.Key, elementKVP.Value);
                    isParentFound = true;
                    break;
            }
            // Stepping up once more after a match does no harm, because isParentFound ends the
            // loop.
            parent = parent.parent;
        }   
    }
    #endregion

    #region Cur UIScene Specific
    public void SetCurUIScene(UISceneEnum sceneEnum, GameObject parentObject)
    {
        curUIScene = sceneEnum;
        curParentUIObject = parentObject;
        // Clearing both the element set and the current buttons keeps anything from the previous
        // screen out of the new one.
        _curUIElements.Clear();
        Accessor.UIButtonManagerScript.ClearCurButtons();

        // A sceneEnum value with no case here leaves the working set empty.
        switch (curUIScene)
        {
            case UIElementManager.UISceneEnum.GameOver:
                AddRange(_curUIElements, GameOverUIElements);
                break;

            case UIElementManager.UISceneEnum.InGame:
                AddRange(_curUIElements, InGameUIElements);
                break;

            case UIElementManager.UISceneEnum.MainMenu:
                AddRange(_curUIElements, MainMenuUIElements);
                break;

            case UIElementManager.UISceneEnum.Shop:
                AddRange(_curUIElements, ShopUIElements);
                break;

            case UIElementManager.UISceneEnum.Species:
                AddRange(_curUIElements, SpeciesUIElements);
                break;

            case UIElementManager.UISceneEnum.Revive:
                AddRange(_curUIElements, ReviveUIElements);
                break;
        }

        // Each copied element with a button tag is registered again, this time in the
        // current-screen button dictionaries.
        foreach (var element in _curUIElements)
        {
            CheckIfButton(element, true);
        }
    }

    public void PlaceUIElements()
    {
        foreach (var element in _curUIElements)
        {
            element.Value.PlaceElement();
        }
    }

    public void ActivateSpecificElement(UIElementEnum elementEnum)
    {
        // The indexer throws KeyNotFoundException when the element is not in the current screen; a
        // shared element must first be added with AddGenericElementsToCurUI.
        UIElement element = _curUIElements[elementEnum];

        element.gameObject.SetActive(true);
        element.isAvailable = true;
    }

    public void DeactivateSpecificElement(UIElementEnum elementEnum)
    {
        UIElement element = _curUIElements[elementEnum];

        element.gameObject.SetActive(false);
        element.isAvailable = false;

    }

    public void AddGenericElementsToCurUI(UIElementEnum elementEnum)
    {
        // The key check makes repeated calls harmless, but UIElements[elementEnum] throws if the
        // enum was never registered.
        if (!_curUIElements.ContainsKey(elementEnum))
        {
            _curUIElements.Add(elementEnum, UIElements[elementEnum]);

            CheckIfButton(GetUIElementKVP(elementEnum), true);
        }
    }
    #endregion

    #region Cur UISceneElements
    public void ActivateCurUIElements()
    {
        // All direct children of the screen root are switched off first, so only objects in the
        // working set come back on below; curParentUIObject comes from SetCurUIScene.
        GameObjectExtensions.SetActiveImmediateChildren(curParentUIObject, false);
        curParentUIObject.SetActive(true);
        foreach (var element in _curUIElements)
        {
            element.Value.gameObject.SetActive(true);
            element.Value.isAvailable = true;
        }
    }

    public void DeactivateCurUIElements()
    {
        Accessor.UIButtonManagerScript.ClearCurButtons();
        // The current buttons are cleared before the screen root and every element in the set are
        // switched off.
        GameObjectExtensions.SetActiveImmediateChildren(curParentUIObject, false);
        curParentUIObject.SetActive(false);
        foreach (var element in _curUIElements)
        {
            element.Value.gameObject.SetActive(false);
            element.Value.isAvailable = false;
        }
    }

    public void SetCurUIElementsAvailable(bool isAvailable)
    {
        foreach (var element in _curUIElements)
            element.Value.isAvailable = isAvailable;
    }

    public void SetUIElementAvailable(UIElementEnum elementEnum, bool isAvailable)
    {
        // This looks the element up in the full registry, so unlike ActivateSpecificElement it
        // also reaches elements outside the current screen.
        UIElement element = GetUIElement(elementEnum);
        element.isAvailable = isAvailable;
    }

    #endregion

    #region Element Methods
    public void MoveUIElements(ButtonMovePos movePos)
    {
        // Each move is started and none is awaited, so the elements animate together.
        foreach (var element in _curUIElements)
            StartCoroutine(MoveUIElement(element.Key, movePos));
    }

    /// <summary>
    /// A Task is built around the element's Move coroutine. With waitForFinish, the calling
    /// coroutine resumes only after StartAndWait finishes; otherwise the task is started and this
    /// returns. Because this is an iterator, nothing happens unless the caller runs it, for example
    /// with StartCoroutine.
    /// </summary>
    public IEnumerator MoveUIElement(UIElementEnum elementEnum, ButtonMovePos movePos, System.Action<Task> taskCallback = null, bool waitForFinish = false)
    {
        UIElement element = GetUIElement(elementEnum);
        Task task;

        // The lambda only passes the Move result on to taskCallback.
        if (taskCallback != null)
            task = new Task(element.Move(movePos, (result) =>
            {
                taskCallback(result);
            }));
        else
            task = new Task(element.Move(movePos));

        if (waitForFinish)
            yield return StartCoroutine(task.task.StartAndWait());
        else
            task.task.Start();
    }

    /// <summary>
    /// This overload works the same way as the one above, for a caller that already holds the
    /// element.
    /// </summary>
    public IEnumerator MoveUIElement(UIElement element, ButtonMovePos movePos, System.Action<Task> taskCallback = null, bool waitForFinish = false)
    {
        Task task;

        if (taskCallback != null)
            task = new Task(element.Move(movePos, (result) =>
            {
                taskCallback(result);
            }));
        else
            task = new Task(element.Move(movePos));

        if (waitForFinish)
            yield return StartCoroutine(task.task.StartAndWait());
        else
            task.task.Start();
    }

    /// <summary>
    /// Scale, rotate and fade follow the same start-or-wait pattern as MoveUIElement.
    /// </summary>
    public IEnumerator ScaleUIElement(Vector3 start, Vector3 end, UIElementEnum elementEnum, System.Action<Task> taskCallback = null, bool waitForFinish = false)
    {
        UIElement element = GetUIElement(elementEnum);
        Task task;

        if (taskCallback != null)
            task = new Task(element.Scale(start, end, (result) =>
            {
                taskCallback(result);
            }));
        else
            task = new Task(element.Scale(start, end));

        if (waitForFinish)
            yield return StartCoroutine(task.task.StartAndWait());
        else
            task.task.Start();
    }

    public IEnumerator RotateUIElement(float amount, bool isClockWise, UIElementEnum elementEnum, System.Action<Task> taskCallback = null, bool waitForFinish = false)
    {
        UIElement element = GetUIElement(elementEnum);
        Task task;

        if (taskCallback != null)
            task = new Task(element.Rotate(amount, isClockWise, (result) =>
            {
                taskCallback(result);
            }));
        else
            task = new Task(element.Rotate(amount, isClockWise));

        if (waitForFinish)
            yield return StartCoroutine(task.task.StartAndWait());
        else
            task.task.Start();
    }

    /// <summary>
    /// duration defaults to -1 and is passed unchanged to UIElement.Fade, which takes duration
    /// before end.
    /// </summary>
    public IEnumerator FadeUIElement(float end, UIElementEnum elementEnum, float duration = -1, System.Action<Task> taskCallback = null, bool waitForFinish = false)
    {
        UIElement element = GetUIElement(elementEnum);
        Task task;

        if (taskCallback != null)
            task = new Task(element.Fade(duration, end, (result) =>
            {
                taskCallback(result);
            }));
        else
            task = new Task(element.Fade(duration, end));

        if (waitForFinish)
            yield return StartCoroutine(task.task.StartAndWait());
        else
            task.task.Start();
    }

    public void SetUIElementScale(UIElementEnum elementEnum, Vector3 scale)
    {
        UIElement element = GetUIElement(elementEnum);
        element.transform.localScale = scale;
    }

    /// <summary>
    /// Only alpha changes: hiding sets the alpha of every text mesh and sprite to 0, showing
    /// restores the alpha of initColor, and RGB stays as it was. Text meshes are committed after
    /// each change.
    /// </summary>
    public void SetUIElementVisibility(UIElementEnum elementEnum, bool isVisible)
    {
        UIElement element = GetUIElement(elementEnum);
        Color color;

        if (!isVisible)
        {
            foreach (var text in element.TextMeshes)
            {
                color = text.color;
                color.a = 0f;
                text.color = color;
                text.Commit();
            }

            foreach (var sprite in element.Sprites)
            {
                color = sprite.color;
                color.a = 0f;
                sprite.color = color;
            }

            // When the element has a glow, it is turned off while the element is hidden and back
            // on when it is shown.
            if(element.glowScript != null)
                element.glowScript.enabled = false;
        }
        else
        {
            foreach (var text in element.TextMeshes)
            {
                color = text.color;
                color.a = element.initColor.a;
                text.color = color;
                text.Commit();
            }

            foreach (var sprite in element.Sprites)
            {
                color = sprite.color;
                color.a = element.initColor.a;
                sprite.color = color;
            }

            if (element.glowScript != null)
                element.glowScript.enabled = true;
        }
    }

    public void SetGlowFunc(UIElementEnum elementEnum, bool isActive)
    {
        UIElement element = GetUIElement(elementEnum);

        if(isActive)
            element.glowScript.enabled = true;
        else
            element.glowScript.enabled = false;
    }
    #endregion

    #region Utility
    public UIElementEnum GetUIElementEnum(string name)
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException for a name that matches
        // no member.
        return (UIElementEnum)System.Enum.Parse(typeof(UIElementEnum), name);
    }

    public UIElement GetUIElement(UIElementEnum elementEnum)
    {
        // A missing key is logged and returns null instead of throwing, so callers get null for an
        // unknown element.
        try
        {
            return UIElements[elementEnum];
        }
        catch(System.Exception exception)
        {
            Debug.Log(exception.Message);
            return null;
        }
    }

    public KeyValuePair<UIElementEnum, UIElement> GetUIElementKVP(UIElementEnum elementEnum)
    {
        // The indexer throws KeyNotFoundException for an enum that was never registered.
        return new KeyValuePair<UIElementEnum, UIElement>(elementEnum, UIElements[elementEnum]);
    }

    /// <summary>
    /// The tag decides the button kind, and isCurSceneElement chooses the current-screen
    /// dictionaries over the generic ones; elements with any other tag are ignored.
    /// </summary>
    private void CheckIfButton(KeyValuePair<UIElementEnum, UIElement> elementKVP, bool isCurSceneElement = false)
    {
        if (elementKVP.Value.CompareTag("UIButtonSmall"))
        {
            if (isCurSceneElement)
                Accessor.UIButtonManagerScript.AddSmallButtonToCurDict(elementKVP);
            else
                Accessor.UIButtonManagerScript.AddSmallButtonToGenericDict(elementKVP);

        }
        else if (elementKVP.Value.CompareTag("UIButtonBig"))
        {
            if (isCurSceneElement)
                Accessor.UIButtonManagerScript.AddBigButtonToCurDict(elementKVP);
            else
                Accessor.UIButtonManagerScript.AddBigButtonToGenericDict(elementKVP);
        }
    }

    /// <summary>
    /// Copies entries from collection into source and skips keys that source already has, so
    /// existing values win. For example, source {A:x} merged with collection {A:y, B:z} gives {A:x,
    /// B:z}.
    /// </summary>
    public void AddRange<T, S>(Dictionary<T, S> source, Dictionary<T, S> collection)
    {
        if (collection == null)
        {
            throw new System.ArgumentNullException("Collection is null");
        }

        foreach (var item in collection)
        {
            if (!source.ContainsKey(item.Key))
            {
                source.Add(item.Key, item.Value);
            }
        }
    }
    #endregion

    #region Enums

    /// <summary>
    /// Each member matches one per-screen dictionary and one case in SetCurUIScene.
    /// </summary>
    public enum UISceneEnum
    {
        GameOver,
        InGame,
        MainMenu,
        Shop,
        Species,
        Revive
    }
    #endregion
}
