/*
 * Wires the login button to loginClick at start and then hides the button, beside the username and
 * password fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALogin : MonoBehaviour
{
    public InputField userNameText_;
    public InputField passwordText_;
    public Button loginButton_;

    void Start()
    {
        loginButton_.onClick.AddListener(loginClick);
        loginButton_.gameObject.SetActive(false);
    }

    protected void loginClick()
    {
    }
}
