/*
 * Base class for one tutorial guide. Each subclass names its GuideType and supplies Judge, a
 * coroutine that runs the side effects for each step. DoGuide starts at the first step in the
 * guide's queue table entry. DoStep records the step on the shared GuideController, waits for
 * Judge to finish, then shows or hides the guide panel. DoNextStep moves CurIndex through the step
 * list and reports completion to the server and client at configured positions. All shared state
 * sits on the GuideController, which is looked up from the current player on every access.
 */
using System.Collections;
using UnityEngine;

public abstract class AbsGuide
{
    /// <summary>
    /// Position in QueueInfo.steps of the step being shown. DoGuide resets it to 0; DoNextStep and
    /// some subclasses move it forward.
    /// </summary>
    public int CurIndex;

    public abstract GuideType GetGuideType();
    public abstract IEnumerator Judge(int step);

    protected GuideController guideController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        }
    }

    public virtual void DoGuide(GuideType type)
    {
        if (type == GetGuideType())
        {
            guideController.CurGuide = this;
            CurIndex = 0;
            // steps[0] is read without a check, so the queue entry must list at least one step.
            GameManager.GetInstance().StartCoroutine(DoStep(QueueInfo.steps[0]));
        }
    }

    public GuideQueueInfo QueueInfo
    {
        get { return GuidePool.GetQueueInfo((int)GetGuideType()); }
    }

    public virtual IEnumerator FinishGuideStep(ushort step, bool isWait = false)
    {
        // Step ids within a guide are consecutive, so finishing 1701 looks up 1702. If that step
        // does not exist, the whole guide is finished and the mask is sent. If isWait is true, an
        // existing next step is not started.
        step++;
        GuidePool.GuideItemInfo iteminfo = GuidePool.GetGuideInfo(step);
        if (iteminfo != null)
        {
            if (!isWait)
            {
                yield return GameManager.GetInstance().StartCoroutine(DoStep(step));
            }
        }
        else
        {
            guideController.FinishGuide(GetGuideType());
        }
    }

    public virtual IEnumerator DoStep(int step)
    {
        // Set before Judge runs because the Judge implementations branch on
        // guideController.guidestep, not on their parameter.
        guideController.guidestep = step;
        GuidePool.GuideItemInfo iteminfo = GuidePool.GetGuideInfo(guideController.guidestep);
        if (iteminfo != null)
        {
            yield return GameManager.GetInstance().StartCoroutine(Judge(guideController.guidestep));

            // A panelName of "0" marks a step with no highlight panel, so the existing panel is
            // hidden instead.
            if (!iteminfo.panelName.Equals("0"))
            {
                LoadingControl.GetInstance().StartLoading(200, false, 1f);
                if (guideController.guidePanel == null)
                {
                    GameObject obj = ResManager.LoadExist(Config.PanelPath + Config.GuidePanel) as GameObject;
                    guideController.guidePanel = NGUITools.AddChild(PanelManager.GetInstance().baseWindow.gameObject, obj);

                    yield return obj;
                }
                LoadingControl.GetInstance().EndLoading(200);
                guideController.guidePanel.SetActive(true);
                // Looked up again by the controller's current guidestep. A DoNextStep called
                // inside Judge may already have moved that value on.
                iteminfo = GuidePool.GetGuideInfo(guideController.guidestep);
                guideController.guidePanel.GetComponent<GuidePanel>().Show(iteminfo, iteminfo.type, iteminfo.panelName, iteminfo.buttonName);
            }
            else
            {
                guideController.guidePanel.SetActive(false);
            }
        }
    }

    public void DoNextStep()
    {
        if (CurIndex < QueueInfo.steps.Count - 1)
        {
            CurIndex += 1;
            int step = QueueInfo.steps[CurIndex];
            int nextGuideId = QueueInfo.nextGuide;

            // EndStepServer and EndStepClient count steps from 1. With EndStepServer 3, the server
            // report fires when CurIndex moves to 2.
            if (CurIndex == QueueInfo.EndStepServer - 1)
            {//step done on server
                guideController.FinishGuideOnServer(GetGuideType());
            }
            if (CurIndex == QueueInfo.EndStepClient - 1)
            {//step done on client
                // A guide queued by a level or building trigger leaves the temporary queue here.
                // CanGuide is raised so the next queued guide may start.
                if (guideController.Temp_GuideList.Contains(this))
                {
                    guideController.Temp_GuideList.Remove(this);
                    guideController.CanGuide = true;
                }

                guideController.FinishGuideOnClient(GetGuideType());
                // Chaining to the next guide replaces running this guide's remaining step.
                if (nextGuideId != 0)
                {
                    guideController.DoGuide((GuideType)nextGuideId);
                    return;
                }
            }
            GameManager.GetInstance().StartCoroutine(DoStep(step));
        }
    }
}
