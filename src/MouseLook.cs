using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[Serializable]
public class MouseLook
{
    public float XSensitivity = 2f;
    public float YSensitivity = 2f;
    private Quaternion m_CharacterTargetRot;
    private Quaternion m_CameraTargetRot;

    public void Init(Transform character, Transform camera)
    {
        m_CharacterTargetRot = character.localRotation;
        m_CameraTargetRot = camera.localRotation;
    }

    /// <summary>
    /// The look axes turn the character's yaw and the camera's pitch: the mouse on desktop, the view
    /// touch through MobileControl on mobile.
    /// </summary>
    public void LookRotation(Transform character, Transform camera)
    {
        float yRot = (Application.isMobilePlatform ? MobileControl.getRotAxis("X") : CrossPlatformInputManager.GetAxis("Mouse X")) * XSensitivity;
        float xRot = (Application.isMobilePlatform ? MobileControl.getRotAxis("Y") : CrossPlatformInputManager.GetAxis("Mouse Y")) * YSensitivity;
        m_CharacterTargetRot *= Quaternion.Euler(0f, yRot, 0f);
        m_CameraTargetRot *= Quaternion.Euler(-xRot, 0f, 0f);
        character.localRotation = m_CharacterTargetRot;
        camera.localRotation = m_CameraTargetRot;
    }

    public void UpdateCursorLock()
    {
        if (!Application.isMobilePlatform)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
    }
}
