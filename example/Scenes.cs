// The part the scene files play in Unity: makes the objects of the scenes Splash and LoadingScreen
// from the game's classes, sets their fields, and registers the Challenge1 row prefab.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The world-clock service that the menu asks for the day.</summary>
    public static string worldClockURL;

    public static void Register()
    {
        Engine.scenes["Splash"] = Splash;
        Engine.scenes["LoadingScreen"] = () => Fill(Make<Loading>());
    }

    static void Splash()
    {
        Make<GoogleMobileAdsDemoScript>();
        Fill(Make<BGSound>());
        Make<ExistingDBScript>();
        Make<UpdateSQLData>();
        UIManagerSplash ui = Make<UIManagerSplash>();

        SelectCarPanel garage = Make<SelectCarPanel>();
        garage.car = Enumerable.Range(1, 26).Select(n => Car(garage.transform, n)).ToArray();
        garage.newValue = Enumerable.Range(0, 26).Select(i => (float)Math.Round(i / 25.0, 2)).ToArray();
        garage.Speed = 5;
        SocialPanel social = Make<SocialPanel>();
        social.socialButtons = new[] { "Facebook", "Instagram", "YouTube", "GooglePlus", "Twitter" }
            .Select(n => (Button)Part(social.transform, n, typeof(Button))).ToArray();
        SplashPanel splash = Make<SplashPanel>();
        DailyBonusPanel daily = Make<DailyBonusPanel>();
        Component[] panels = { splash, Make<ChallengePanel>(), garage, Make<UpgradePanel>(), Make<CoinShopPanel>(), social,
            daily, Make<GetComboCar>(), Make<NoInternet>(), Make<bombPurchasePanel>(), Make<RateUsPanel>() };
        foreach (Component panel in panels)
        {
            Fill(panel).gameObject.AddComponent<Animation>();
            panel.gameObject.SetActive(panel == splash);
        }

        // The settings menu holds its background and toggles; it opens by scaling the background up.
        foreach (RawImage image in new[] { splash.SettingBackground, splash.SoundImage, splash.VaibrateImage, splash.DollarImage })
            image.transform.parent = splash.soundMenuObject.transform;
        splash.soundMenuObject.SetActive(false);
        splash.SettingBackground.transform.localScale = new Vector3(0, 0, 1);
        Animation splashAnimation = splash.GetComponent<Animation>();
        splashAnimation["SettingOpen"].sample = splashAnimation["SettingClose"].sample =
            t => splash.SettingBackground.transform.localScale = new Vector3(t, t, 1);
        garage.scrollRect.horizontalScrollbar = (Scrollbar)Part(garage.scrollRect.transform, "horizontalScrollbar", typeof(Scrollbar));
        for (int i = 1; i <= 5; i++)
        {
            Field<RawImage>(daily, "BG" + i).texture = daily.orangeBG;
            Field<RawImage>(daily, "noBG" + i).texture = daily.orangeNOBG;
            Field<RawImage>(daily, "timeRightBG" + i).texture = daily.timerBG;
        }

        // Each panel field of the manager is followed by its Animation field; the icons and the
        // marker are the splash panel's.
        FieldInfo[] fields = typeof(UIManagerSplash).GetFields(BindingFlags.Public | BindingFlags.Instance);
        for (int i = 1; i < fields.Length; i++)
        {
            Component panel = panels.FirstOrDefault(p => p.GetType() == fields[i].FieldType);
            if (panel != null)
            {
                fields[i].SetValue(ui, panel);
                fields[i - 1].SetValue(ui, panel.GetComponent<Animation>());
            }
        }
        foreach (FieldInfo f in fields.Where(f => f.GetValue(ui) == null))
            f.SetValue(ui, typeof(SplashPanel).GetField(f.Name)?.GetValue(splash));
        ui.worldClockURL = worldClockURL;

        GameObject drifter = new GameObject("CForce");
        drifter.AddComponent<ConstantForce2D>();
        drifter.AddComponent<CForce>().speed = 5;

        Challenge row = Fill(Make<Challenge>());
        row.name = "Challenge1";
        row._lockedChallengeRawImage.SetActive(false);
        row.doneImg.SetActive(false);
        row._questionMarkText.text = "?";
        Resources.Add("Challenge1", row.gameObject);
    }

    static T Make<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

    static T Field<T>(Component owner, string name) => (T)owner.GetType().GetField(name).GetValue(owner);

    static GameObject Child(Transform parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    static Component Part(Transform parent, string name, Type type)
    {
        GameObject child = Child(parent, name);
        return type.IsAssignableFrom(typeof(RectTransform)) ? child.transform : child.AddComponent(type);
    }

    /// <summary>
    /// Gives each public field still empty what the scene gives it: a child named after the field
    /// for an object or component, a blank texture named after it, an empty array or list.
    /// </summary>
    static T Fill<T>(T owner) where T : Component
    {
        foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(owner) == null))
        {
            Type type = f.FieldType;
            if (type == typeof(Texture))
                f.SetValue(owner, new Texture { name = f.Name });
            else if (type == typeof(GameObject))
                f.SetValue(owner, Child(owner.transform, f.Name));
            else if (typeof(Component).IsAssignableFrom(type))
                f.SetValue(owner, Part(owner.transform, f.Name, type));
            else if (type.IsArray)
                f.SetValue(owner, Array.CreateInstance(type.GetElementType(), 0));
            else if (type.IsGenericType)
                f.SetValue(owner, Activator.CreateInstance(type));
        }
        return owner;
    }

    /// <summary>A garage card: its price tag, its Select text, its spotlight and its two frames.</summary>
    static Transform Car(Transform parent, int n)
    {
        Transform car = Child(parent, "Car" + n).transform;
        Transform coin = Child(Child(car, "PriceTag").transform, "Coin").transform;
        Part(coin, "PriceText" + n, typeof(Text));
        ((Text)Part(coin.parent, "Text" + n, typeof(Text))).text = "Select";
        Child(car, "Spotlight");
        Child(car, "InnerDark");
        Child(car, "InnerLight").SetActive(false);
        return car;
    }
}
