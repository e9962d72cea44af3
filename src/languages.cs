/*
 * Holds the interface language in static fields that other scripts read. The array textstr has one
 * entry per label, and scripts index it by number, for example menu uses entries 28, 33 and 34.
 * When lang changes, Update refills all 37 labels and rewrites the settings file. While
 * menuoptions.ind is 1, two flag buttons let the player change lang by touch, and OnGUI lays out
 * and draws those buttons.
 */
using UnityEngine;
using System.IO;

public class languages : MonoBehaviour {
    public static int lang;
    public static string[] textstr = new string[20];
    public Texture2D eng;
    public Texture2D rus;
    Rect _eng;
    Rect _rus;
    int wight;
    public int lastlang = -1;

    void Start(){
        // The labels use indices up to 36, so the array is replaced with one of 37 entries before
        // the first Update fills it.
        textstr = new string[37];
    }
    
	void Update () {
        // lastlang starts at -1, so the first Update always fills the labels and writes the
        // settings, whatever lang holds.
        if(lastlang != lang){
            if (lang == 0) {
                textstr[0] = "Yes";
                textstr[1] = "No";
                textstr[2] = "Menu";
                textstr[3] = "Continue";
                textstr[4] = "Settings";
                textstr[5] = "Exit";
                textstr[6] = "Fastest";
                textstr[7] = "Fast";
                textstr[8] = "Simple";
                textstr[9] = "Good";
                textstr[10] = "Beautiful";
                textstr[11] = "Fantastic";
                textstr[12] = "Quality level: ";
                textstr[13] = "Reflection: ";
                textstr[14] = "Accept";
                textstr[15] = "Cancel";
                textstr[16] = "Are you sure?";
                textstr[17] = "Color 1";
                textstr[18] = "Color 2";
                textstr[19] = "Garage";
                textstr[20] = "Copy";
                textstr[21] = "Car traffic: ";
                textstr[22] = "Low";
                textstr[23] = "Medium";
                textstr[24] = "High";
                textstr[25] = "About the developer";
                textstr[26] = "vk.com";
                textstr[27] = "youtube.com";
                textstr[28] = "Into town";
                textstr[29] = "Control";
                textstr[30] = "Steering: ";
                textstr[31] = "Buttons";
                textstr[32] = "Accelerometer";
                textstr[33] = "Day";
                textstr[34] = "Night";
                textstr[35] = "Water: ";
                textstr[36] = "Show FPS: ";
            }
            if (lang == 1) {
                textstr[0] = "Да";
                textstr[1] = "Нет";
                textstr[2] = "Меню";
                textstr[3] = "Продолжить";
                textstr[4] = "Настройки";
                textstr[5] = "Выход";
                textstr[6] = "Очень низко";
                textstr[7] = "Низко";
                textstr[8] = "Просто";
                textstr[9] = "Хорошо";
                textstr[10] = "Высоко";
                textstr[11] = "Очень высоко";
                textstr[12] = "Уровень графики: ";
                textstr[13] = "Уровень отражений: ";
                textstr[14] = "Принять";
                textstr[15] = "Отменить";
                textstr[16] = "Вы уверены?";
                textstr[17] = "Цвет 1";
                textstr[18] = "Цвет 2";
                textstr[19] = "Гараж";
                textstr[20] = "Скопировать";
                textstr[21] = "Поток авто: ";
                textstr[22] = "Низкий";
                textstr[23] = "Средний";
                textstr[24] = "Высокий";
                textstr[25] = "О разработчике";
                textstr[26] = "vk.com";
                textstr[27] = "youtube.com";
                textstr[28] = "В город";
                textstr[29] = "Управление";
                textstr[30] = "Руление: ";
                textstr[31] = "Кнопки";
                textstr[32] = "Акселерометр";
                textstr[33] = "День";
                textstr[34] = "Ночь";
                textstr[35] = "Вода: ";
                textstr[36] = "Показ FPS: ";
            }

            // The path-only StreamWriter constructor overwrites the file, writing seven values one
            // per line in this fixed order, and that order is the file's layout.
            StreamWriter quality = new StreamWriter(Application.persistentDataPath + "/option.solvaro");    
            quality.WriteLine(QualitySettings.GetQualityLevel());
            quality.WriteLine(menuoptions.reflect);
            quality.WriteLine(languages.lang);
            quality.WriteLine(menuoptions.bots);
            quality.WriteLine(menuoptions.water);
            quality.WriteLine(menuoptions.sfps);
            quality.WriteLine(menuoptions.rulen);
            quality.Close(); 

            lastlang = lang;
        }

        if(menuoptions.ind==1){
            Touch[] myTouches = Input.touches;

            for (int i = 0; i < Input.touchCount; i++) {
                Vector3 touchPos = myTouches[i].position;
                // Touch positions count y from the bottom and GUI rects from the top, so y is
                // flipped before the hit test.
                touchPos.y = Screen.height - touchPos.y;
                // Only the Began phase counts, so holding a finger on a flag sets lang once.
                if (_eng.Contains(touchPos) && myTouches[i].phase == TouchPhase.Began){
                    lang = 0;
                }
                if (_rus.Contains(touchPos) && myTouches[i].phase == TouchPhase.Began){
                    lang = 1;
                }
            }
        }
    }

    void OnGUI(){
        if (Screen.width != wight)
        {
            // Same size rule as the other GUI scripts; the English flag sits one size left of the
            // Russian one along the bottom edge.
            int size = Screen.height / 100 * 25;

            _eng = new Rect(Screen.width-size*2, Screen.height - 0.6f * size, size, 0.6f*size);
            _rus = new Rect(Screen.width - size * 1, Screen.height - 0.6f * size, size, 0.6f * size);
        }

        if(menuoptions.ind==1){
            GUI.DrawTexture(_eng, eng);
            GUI.DrawTexture(_rus, rus);
        }
    }
}
