/*
 * A restraint with no moving parts that switches state instantly, so Update keeps the opening and
 * closing flags false and callers never see a movement in progress.
 */
using UnityEngine;

public class VirtualRestraintController : MonoBehaviour, IRestraintController {

    public bool opening = false;
    public bool closing = false;
    public bool isOpen = true;

    void Update() {
        opening = closing = false;
    }
    
    public void open() {
        isOpen = true;
    }

    public void close() {
        isOpen = false;
    }


    public bool isOpened() {
        return isOpen;
    }

    public bool isClosed() {
        return !isOpen;
    }

    public bool isOpening() {
        return opening;
    }

    public bool isClosing() {
        return closing;
    }

    public void toggle() {
        if (isOpen) {
            close();
        } else {
            open();
        }
    }
}
