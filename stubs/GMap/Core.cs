/*
 * Stand-in for the map library's core types (GMap.NET, GMap.NET.ObjectModel, GMap.NET.MapProviders):
 * the library is not served by NuGet and its tile servers can't be reached here. Only the members
 * the program calls; providers carry a name alone, as no tiles are fetched.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;

namespace GMap.NET
{
    /// <summary>A geographic point in degrees.</summary>
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; }
        public double Lng { get; }
    }

    /// <summary>Where tiles would come from; kept, as no tiles are fetched.</summary>
    public enum AccessMode
    {
        ServerOnly,
        ServerAndCache
    }

    /// <summary>How the wheel zooms: at the mouse position, re-centring the map there.</summary>
    public enum MouseWheelZoomType
    {
        MousePositionAndCenter
    }

    /// <summary>The shared map settings.</summary>
    public class GMaps
    {
        public static readonly GMaps Instance = new GMaps();

        public AccessMode Mode { get; set; }
    }
}

namespace GMap.NET.ObjectModel
{
    /// <summary>The list of overlays, markers or routes: tells its owner of each item added and of every change.</summary>
    public class ObservableList<T> : Collection<T>
    {
        internal Action<T> Added;
        internal Action Changed;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Added?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Added?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }
    }
}

namespace GMap.NET.MapProviders
{
    /// <summary>A tile source; here its name alone, shown in a corner of the map.</summary>
    public class GMapProvider
    {
        internal GMapProvider(string name)
        {
            Name = name;
        }

        /// <summary>The proxy tile requests would go through, shared by every provider.</summary>
        public static IWebProxy WebProxy { get; set; }

        public string Name { get; }
    }

    public static class GMapProviders
    {
        public static readonly GMapProvider GoogleMap = new GMapProvider("Google Map");
    }

    public class GoogleSatelliteMapProvider : GMapProvider
    {
        public static readonly GoogleSatelliteMapProvider Instance = new GoogleSatelliteMapProvider();

        GoogleSatelliteMapProvider() : base("Google Satellite Map") { }
    }

    public class GoogleHybridMapProvider : GMapProvider
    {
        public static readonly GoogleHybridMapProvider Instance = new GoogleHybridMapProvider();

        GoogleHybridMapProvider() : base("Google Hybrid Map") { }
    }

    public class YandexMapProvider : GMapProvider
    {
        public static readonly YandexMapProvider Instance = new YandexMapProvider();

        YandexMapProvider() : base("Yandex Map") { }
    }

    public class YandexHybridMapProvider : GMapProvider
    {
        public static readonly YandexHybridMapProvider Instance = new YandexHybridMapProvider();

        YandexHybridMapProvider() : base("Yandex Hybrid Map") { }
    }

    public class OpenStreetMapProvider : GMapProvider
    {
        public static readonly OpenStreetMapProvider Instance = new OpenStreetMapProvider();

        OpenStreetMapProvider() : base("OpenStreetMap") { }
    }
}
