/*
 * Collects a scene's item sets and animates them. Start finds the objects named RightItemSetN and
 * LeftItemSetN for each of GameManager's numOfSets sets, builds a SingleSet from their
 * MachineObjects children and shifts each child sideways by X_ADDITIONAL_POS_FOR_ITEM_SETS.
 * EnterColumnSets and ExitColumnSets then slide one column of one set with iTween, either back to
 * its starting x or out by the same offset, and an entering active item is initialised when its
 * slide ends. The other methods work over arrSets, where index 0 holds RightItemSet1 and
 * LeftItemSet1, to shake columns, toggle colliders and show or hide lock and Facebook overlays.
 * Start must run before any of them.
 */
using System;
using System.Collections.Generic;
using GAF.Core;
using UnityEngine;

public class ItemSets : MonoBehaviour {
    /// <summary>
    /// One SingleSet per set; index i holds the objects under RightItemSet(i+1) and
    /// LeftItemSet(i+1).
    /// </summary>
    SingleSet[] arrSets;
    GameManager game;

    void Start()
    {
        game = GameManager.instance;
        arrSets = new SingleSet[this.game.numOfSets];
        // With a single set, the second set's scene objects are hidden.
        if (game.numOfSets == 1)
        {
            GameObject rightSetGameObject = GameObject.Find("RightItemSet2");
            GameObject leftSetGameObject = GameObject.Find("LeftItemSet2");
            leftSetGameObject.SetActive(false);
            rightSetGameObject.SetActive(false);
        }
        // GameObject.Find sees only active objects, so each set's right and left containers must
        // exist and be active here, or the GetComponentsInChildren calls fail on null.
        for (int i = 0; i < this.game.numOfSets; i++)
        {
            GameObject rightSetGameObject = GameObject.Find("RightItemSet" + (i + 1));
            GameObject leftSetGameObject = GameObject.Find("LeftItemSet" + (i + 1));

            SingleSet currSingleSet = new SingleSet();

            // Only active MachineObjects children are collected, because the default
            // GetComponentsInChildren overload skips inactive ones.
            MachineObjects[] rightSetComponents = rightSetGameObject.GetComponentsInChildren<MachineObjects>();
            MachineObjects[] leftSetComponents = leftSetGameObject.GetComponentsInChildren<MachineObjects>();

            // Each object is shifted before it is added, so every set starts displaced from its
            // starting position.
            foreach (MachineObjects rightColComponent in rightSetComponents)
            {
                InitLayerAndPositionForMachineObjects(rightColComponent);
                currSingleSet.AddObject(rightColComponent);
            }

            foreach (MachineObjects leftColComponent in leftSetComponents)
            {
                InitLayerAndPositionForMachineObjects(leftColComponent);
                currSingleSet.AddObject(leftColComponent);
            }

            arrSets[i] = currSingleSet;
        }
    }

    // called by machine when chosing an item
    public void InitMachineObjects()
    {
        // Lock items' colliders are enabled first; then every object in every set is shifted again
        // and its active item is initialised without a wiggle.
        EnableActiveItemCollider();
        foreach (SingleSet currSet in arrSets)
        {
            foreach (MachineObjects component in currSet.GetLeftCol())
            {
                InitLayerAndPositionForMachineObjects(component);
                component.InitActiveObjWithoutWiggle();
            }
            foreach (MachineObjects component in currSet.GetRightCol())
            {
                InitLayerAndPositionForMachineObjects(component);
                component.InitActiveObjWithoutWiggle();
            }
        }
    }

    /// <summary>
    /// Shifts an object's parts sideways. The active item is placed from activeItemStartingLocalPos
    /// plus the offset, while the shadow, lock and Facebook objects move from their current world
    /// position. The active item is required; the other three are skipped when absent.
    /// </summary>
    private void InitLayerAndPositionForMachineObjects(MachineObjects obj)
    {
        GameObject activeItem = obj.GetActiveItem();
        GameObject shadowItem = obj.GetShadowObject();
        GameObject lockItem = obj.GetLockObject();
        GameObject facebookItem = obj.GetFacebookObject();

        GAFBakedMovieClip gafActiveItem = activeItem.GetComponent<GAFBakedMovieClip>();
        
        if (!activeItem.activeSelf)
        {
            activeItem.SetActive(true);  //Very dumb but otherwise gafClip will be null
        }

        // Sign of the shift. Worked example: with offset d, an animal's parts move by +d in x and
        // any other item's by -d. MoveCol's exit uses the same sign, so each item leaves toward
        // the side it entered from.
        float tempX = 1f;
        if (!obj.isAnimal)
        {
            tempX = -1.0f;
        }
            

        UtilityFunctions.AddActiveItemLocalPos(activeItem, obj.activeItemStartingLocalPos, tempX * GameParameters.X_ADDITIONAL_POS_FOR_ITEM_SETS, 0, 0);
        gafActiveItem.settings.spriteLayerValue = 11;
        gafActiveItem.reload();
        if (shadowItem)
        {
            UtilityFunctions.AddGameObjectGlobalPos(shadowItem, tempX * GameParameters.X_ADDITIONAL_POS_FOR_ITEM_SETS, 0, 0);
        }
        if (lockItem)
        {
            UtilityFunctions.AddGameObjectGlobalPos(lockItem, tempX * GameParameters.X_ADDITIONAL_POS_FOR_ITEM_SETS, 0, 0);
        }
        if (facebookItem)
        {
            UtilityFunctions.AddGameObjectGlobalPos(facebookItem, tempX * GameParameters.X_ADDITIONAL_POS_FOR_ITEM_SETS, 0, 0);
        }
    }

    /// <summary>
    /// Slides one column of set setIndex back to its starting local x over time seconds, 1 by
    /// default.
    /// </summary>
    public void EnterColumnSets(int setIndex, bool isRightCol, float time = 1)
    {
        MoveCol(setIndex, isRightCol, time, true);
    }

    /// <summary>
    /// Slides one column of set setIndex away from where it is now by the set offset, over time
    /// seconds.
    /// </summary>
    public void ExitColumnSets(int setIndex, bool isRightCol, float time = 1)
    {
        MoveCol(setIndex, isRightCol, time, false);
    }

    /// <summary>
    /// Only one column of one set moves, and setIndex must be a valid index into arrSets.
    /// </summary>
    private void MoveCol(int setIndex, bool isRightCol, float time, bool isEnter = true)
    {
        List<MachineObjects> currColList;
        if (isRightCol)
        {
            currColList = arrSets[setIndex].GetRightCol();
        }
        else
        {
            currColList = arrSets[setIndex].GetLeftCol();
        }
        foreach (MachineObjects colObj in currColList)
        {

            GameObject activeObj = colObj.GetActiveItem();
            GameObject shadowObj = colObj.GetShadowObject();
            GameObject lockObj = colObj.GetLockObject();
            GameObject fbObj = colObj.GetFacebookObject();

            // These zero targets are used only when the matching object is absent.
            float lockTargetX = 0f;
            float shadowTargetX = 0f;
            float fbTargetX = 0f;
            // Entry targets are starting local x positions, eased out so that items slow as they
            // arrive.
            float activeTargetX = colObj.activeItemStartingLocalPos.x;
            if (lockObj)
            {
                lockTargetX = colObj.lockObjectStartingLocalPos.x;
            }
            if (shadowObj)
            {
                shadowTargetX = colObj.shadowObjectStartingLocalPos.x;
            }
            if (fbObj)
            {
                fbTargetX = colObj.facebookObjectStartingLocalPos.x;
            }
            bool islocal = true;
            string easetype = "easeOutSine";
            // Exit targets are world x positions: the current x plus the signed offset. Worked
            // example: with offset 10, an animal's lock at world x 2 goes to 12, while a
            // non-animal's goes to -8.
            if (!isEnter)
            {
                islocal = false;
                easetype = "easeInSine";
                int tempScaleX = 1; // scaling for move coordinates
                if (colObj.isAnimal)
                {
                    tempScaleX = 1;
                }
                else
                {
                    tempScaleX = -1;
                }
                if (lockObj)
                {
                    lockTargetX = lockObj.transform.position.x + tempScaleX * GameParameters.X_ADDITIONAL_POS_FOR_ITEM_SETS;
                }
                if (shadowObj)
                {
                    shadowTargetX = shadowObj.transform.position.x + tempScaleX * GameParameters.X_ADDITIONAL_POS_FOR_ITEM_SETS;
                }
                if (fbObj)
                {
                    fbTargetX = fbObj.transform.position.x + tempScaleX * GameParameters.X_ADDITIONAL_POS_FOR_ITEM_SETS;
                }
                activeTargetX = activeObj.transform.position.x + tempScaleX * GameParameters.X_ADDITIONAL_POS_FOR_ITEM_SETS;
                // Tweens already running on the active item are stopped before it moves out.
                iTween.Stop(activeObj);
            }

            // A lock takes precedence over a Facebook overlay, so an object with both flags moves
            // only its lock.
            if (colObj.isLock)
            {
                iTween.MoveTo(lockObj, iTween.Hash("x", lockTargetX, "islocal", islocal, "easeType", easetype, "time", time));
            }
            else if (colObj.isFacebook)
            {
                iTween.MoveTo(fbObj, iTween.Hash("x", fbTargetX, "islocal", islocal, "easeType", easetype, "time", time));
            }

            // With a shadow, only the shadow tween is started here, and this method does not move
            // the active item.
            if (colObj.isShadow)
            {
                iTween.MoveTo(shadowObj, iTween.Hash("x", shadowTargetX, "islocal", islocal, "easeType", easetype, "time", time));
            }
            else if (!isEnter)
            {
                iTween.MoveTo(activeObj, iTween.Hash("x", activeTargetX, "islocal", islocal, "easeType", easetype, "time", time));
            }
            else
            {
                // On entry the wiggle start rotation is recorded before the move. When the tween
                // ends, iTween calls InitActiveItem on this GameObject with the active item as its
                // argument.
                activeObj.GetComponent<MachineActiveItem>().SetWiggleStartingRotationValue();
                iTween.MoveTo(activeObj, iTween.Hash("x", activeTargetX,
                                                     "islocal", islocal, 
                                                     "easeType", easetype,
                                                     "oncompletetarget", this.gameObject,
                                                     "oncomplete", "InitActiveItem",
                                                     "oncompleteparams", activeObj, 
                                                     "time", time));
            }
        }
    }

    /// <summary>
    /// Runs as the entry tween's oncomplete. When the machine's next state is NORMAL_CHOOSING the
    /// item is left as it is; PublicInitActiveItemForNormalChoosing initialises a whole set's items
    /// instead.
    /// </summary>
    private void InitActiveItem(GameObject tempObj)
    {
        Machine machine = GameObject.FindObjectOfType<Machine>();  // performance could be improved 
        if (machine.nextMachineState != Machine.MachineStates.NORMAL_CHOOSING)
            tempObj.GetComponent<MachineActiveItem>().InitActiveItem();
    }

    /// <summary>
    /// Initialises every active item in both columns of one set, whatever the machine state.
    /// </summary>
    public void PublicInitActiveItemForNormalChoosing(int setIndex)
    {
        SingleSet currSet = arrSets[setIndex];
        foreach (MachineObjects component in currSet.GetLeftCol())
        {
            component.GetActiveItem().GetComponent<MachineActiveItem>().InitActiveItem();
        }
        foreach (MachineObjects component in currSet.GetRightCol())
        {
            component.GetActiveItem().GetComponent<MachineActiveItem>().InitActiveItem();
        }
    }

    /// <summary>
    /// Starts a looping ping-pong tween on each item's root: 0.1 world units every 0.01 s, left
    /// column toward +x and right column toward -x. It runs until StopAnimationCurrSet stops it.
    /// </summary>
    public void ShakeAnimationCurrSet(int setIndex)
    {
        SingleSet currSet = arrSets[setIndex];
        foreach (MachineObjects component in currSet.GetLeftCol())
        {
            iTween.MoveTo(component.gameObject, iTween.Hash("x", component.gameObject.transform.position.x  + 0.1f, "time", 0.01, "loopType", "pingPong", "easeType", "linear", "name", "ShakeAnime"));
        }
        foreach (MachineObjects component in currSet.GetRightCol())
        {
            iTween.MoveTo(component.gameObject, iTween.Hash("x", component.gameObject.transform.position.x - 0.1f, "time", 0.01, "loopType", "pingPong", "easeType", "linear", "name", "ShakeAnime"));
        }
    }

    /// <summary>
    /// Undoes ShakeAnimationCurrSet by putting each item back at machineObjStartingPos.
    /// </summary>
    public void StopAnimationCurrSet(int setIndex)
    {
        SingleSet currSet = arrSets[setIndex];
        foreach (MachineObjects component in currSet.GetLeftCol())
        {
            // The looping ShakeAnime tween is stopped before the position is reset.
            iTween.Stop(component.gameObject);
            component.transform.position = component.machineObjStartingPos;
        }
        foreach (MachineObjects component in currSet.GetRightCol())
        {
            iTween.Stop(component.gameObject);
            component.transform.position = component.machineObjStartingPos;
        }
    }

    /// <summary>
    /// Hides the lock on every lock item in every set, in both columns.
    /// </summary>
    public void DisableTheLockForInApp()
    {
        Debug.Log("DISABLING LOCKS");
        foreach (SingleSet currSet in arrSets)
        {
            foreach (MachineObjects colObj in currSet.GetLeftCol())
            {
                if (colObj.isLock)
                {
                    colObj.DisableLockItem();
                }
            }

            foreach (MachineObjects colObj in currSet.GetRightCol())
            {
                if (colObj.isLock)
                {
                    colObj.DisableLockItem();
                }
            }
        }
    }

    /// <summary>
    /// Hides the Facebook overlay on every Facebook item in every set.
    /// </summary>
    public void DisableFacebookLock()
    {
        Debug.Log("DISABLING FACEBOOK LOCKS");
        foreach (SingleSet currSet in arrSets)
        {
            foreach (MachineObjects colObj in currSet.GetLeftCol())
            {
                if (colObj.isFacebook)
                {
                    colObj.DisableFacebookItem();
                }
            }

            foreach (MachineObjects colObj in currSet.GetRightCol())
            {
                if (colObj.isFacebook)
                {
                    colObj.DisableFacebookItem();
                }
            }
        }
    }

    /// <summary>
    /// Only objects flagged isLock lose their collider; other items keep theirs.
    /// </summary>
    public void DisableActiveItemCollider()
    {
        Debug.Log("DISABLING FACEBOOK LOCKS");
        foreach (SingleSet currSet in arrSets)
        {
            foreach (MachineObjects colObj in currSet.GetLeftCol())
            {
                if (colObj.isLock)
                {
                    colObj.DisableCollider();
                }
            }

            foreach (MachineObjects colObj in currSet.GetRightCol())
            {
                if (colObj.isLock)
                {
                    colObj.DisableCollider();
                }
            }
        }
    }
    /// <summary>
    /// Counterpart of DisableActiveItemCollider that restores colliders on lock items only;
    /// InitMachineObjects calls it first.
    /// </summary>
    public void EnableActiveItemCollider()
    {
        Debug.Log("ENABLING FACEBOOK LOCKS");
        foreach (SingleSet currSet in arrSets)
        {
            foreach (MachineObjects colObj in currSet.GetLeftCol())
            {
                if (colObj.isLock)
                {
                    colObj.EnableCollider();
                }
            }

            foreach (MachineObjects colObj in currSet.GetRightCol())
            {
                if (colObj.isLock)
                {
                    colObj.EnableCollider();
                }
            }
        }
    }

    /// <summary>
    /// Enables the collider on every item in one set's left column.
    /// </summary>
    public void EnableLeftColumnItemColliders(int setIndex)
    {
        SingleSet tempSet= arrSets[setIndex];
        foreach (MachineObjects tempObj in tempSet.GetLeftCol())
        {
            tempObj.EnableCollider();
        }
    }

    public void EnableRightColumnItemColliders(int setIndex)
    {
        SingleSet tempSet= arrSets[setIndex];
        foreach (MachineObjects tempObj in tempSet.GetRightCol())
        {
            tempObj.EnableCollider();
        }
    }

    /// <summary>
    /// Disables every collider in the left column except currObj's, compared by reference, so the
    /// chosen item keeps its collider.
    /// </summary>
    public void DisableLeftColumnItemColliders(int setIndex, MachineObjects currObj)
    {
        SingleSet tempSet = arrSets[setIndex];
        foreach (MachineObjects tempObj in tempSet.GetLeftCol())
        {
            if (tempObj == currObj)
                continue;
            tempObj.DisableCollider();

        }
    }

    /// <summary>
    /// Same as the left-column version, for the right column.
    /// </summary>
    public void DisableRightColumnItemColliders(int setIndex, MachineObjects currObj)
    {
        SingleSet tempSet = arrSets[setIndex];
        foreach (MachineObjects tempObj in tempSet.GetRightCol())
        {
            if (tempObj == currObj)
                continue;
            tempObj.DisableCollider();

        }
    }
    /// <summary>
    /// Applies unlock progress. Each item is matched to the first entry whose key is a substring of
    /// its name, and that entry's Value tells whether the item is reached. List.Find returns the
    /// default pair when nothing matches, so Key is null and isReached false. Worked example: given
    /// an entry ("Lion", true), a Facebook item named "Lion_2" shows its Facebook overlay and hides
    /// its lock.
    /// </summary>
    public void SetLockedItems(List<KeyValuePair<string, bool>> tempList)
    {            
        foreach (SingleSet currSet in arrSets)
        {
            foreach (MachineObjects colObj in currSet.GetLeftCol())
            {
                bool isReached = tempList.Find(item => colObj.name.Contains(item.Key)).Value;
                KeyValuePair<string, bool> unlockItem = tempList.Find(item => colObj.name.Contains(item.Key));
                // For a matched item, isFacebook is checked before isLock. A reached Facebook item
                // shows its Facebook overlay, an unreached one shows the lock, and any other lock
                // item shows the lock.
                if (unlockItem.Key != null) // unlock item  
                {
                    if (colObj.isFacebook && isReached)  // facebook item under the condition
                    {
                        colObj.ActivateFacebookItem();  // show facebook
                        colObj.DisableLockItem();       // disable lock
                    }
                    else if (colObj.isFacebook && !isReached) // facebook item not unlocked
                    {
                        colObj.ActivateLockItem(); // show lock
                        colObj.DisableFacebookItem(); // not show facebook
                    }
                    else if (colObj.isLock)  // lock item activate lock
                    {
                        colObj.ActivateLockItem();
                    }
                }
                else
                {
                    // An unmatched item hides both its Facebook overlay and its lock; isReached is
                    // false here because no entry matched.
                    if (colObj.isFacebook && isReached)
                    {
                        colObj.DisableFacebookItem();
                        colObj.DisableLockItem();
                    }
                    if (colObj.isFacebook && !isReached)
                    {
                        colObj.DisableFacebookItem();
                        colObj.DisableLockItem();
                    }
                    if (colObj.isLock)
                    {
                        colObj.DisableLockItem();
                    }
                }
            }
            // The right column follows the same rules as the left.
            foreach (MachineObjects colObj in currSet.GetRightCol())
            {
                bool isReached = tempList.Find(item => colObj.name.Contains(item.Key)).Value;
                if (tempList.Find(item => colObj.name.Contains(item.Key)).Key != null)
                {
                    if (colObj.isFacebook && isReached)
                    {
                        colObj.ActivateFacebookItem();
                        colObj.DisableLockItem();
                    }
                    else if (colObj.isFacebook && !isReached)
                    {
                        colObj.ActivateLockItem();
                        colObj.DisableFacebookItem();
                    }
                    else if (colObj.isLock)
                    {
                        colObj.ActivateLockItem();

                    }
                }
                else
                {
                    if (colObj.isFacebook && isReached)
                    {
                        colObj.DisableFacebookItem();
                        colObj.DisableLockItem();
                    }
                    if (colObj.isFacebook && !isReached)
                    {
                        colObj.DisableFacebookItem();
                        colObj.DisableLockItem();
                    }
                    if (colObj.isLock)
                    {
                        colObj.DisableLockItem();

                    }
                }
            }
        }
    }


}
