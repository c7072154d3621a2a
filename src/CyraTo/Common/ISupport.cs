using System;

namespace CyraTo.Common
{
    // интерфейс нужен в качестве основы любой платформы
    public interface ISupport
    {
        // вызывается при нажатии клавиши назад с параметром, который передавали
        event Action<string> DialogEscape;

        // вызывается при нажатии кнопки с параметром butIndex - какую кнопку нажали
        event Action<int, string> DialogClickBut;

        // вызывается при попытке выхода из приложения
        event Action<int> TryQuitApp;

        // показывает сообщение в виде тоста
        void ShowToast(int _showTime, string _message);

        // Диалоговые окна
        void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes);

        /// <summary>
        /// The callback params string comes back through DialogEscape or DialogClickBut, so the
        /// caller can tell which dialog answered.
        /// </summary>
        void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo);

        /// <summary>
        /// This overload adds a third button label; butIndex in DialogClickBut tells which button
        /// was pressed.
        /// </summary>
        void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo,
            string _butLaiter);

        // показывает диалог, спрашивающий собирается ли пользователь выходить из приложения
        void ShowAppTryExit(int _language);

        // для организации модального диалога
        void OnDialogEscape(string _callBackParams);

        // для организации модального диалога
        void OnDialogClickBut(int _butIndex, string _callBackParams);

        // для организации диалога попытки выхода из приложения
        void OnAppTryExit(int _result);
    }
}
