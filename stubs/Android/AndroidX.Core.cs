// Stand-in for AndroidX.Core (.App, .Content and .View) as used by the app: the notification builder, the
// permission check, and the menu provider interface.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public sealed class Builder : Java.Lang.Object
        {
            /// <summary>
            /// The context and channel id are dropped, and SetSmallIcon ignores its icon. The built
            /// notification holds only the title, text, ongoing flag and content intent.
            /// </summary>
            public Builder(Context context, string channelId) { }

            string? _title, _text;
            bool _ongoing;
            PendingIntent? _intent;

            public Builder SetContentTitle(string? title) { _title = title; return this; }
            public Builder SetContentText(string? text) { _text = text; return this; }
            public Builder SetContentIntent(PendingIntent? intent) { _intent = intent; return this; }
            public Builder SetOngoing(bool ongoing) { _ongoing = ongoing; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Notification Build() => new() { Title = _title, Text = _text, Ongoing = _ongoing, ContentIntent = _intent };
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>The host grants every permission.</summary>
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
    }
}

namespace AndroidX.Core.View
{
    public interface IMenuProvider
    {
        void OnCreateMenu(IMenu menu, MenuInflater menuInflater);
        void OnPrepareMenu(IMenu menu);
        void OnMenuClosed(IMenu menu);
        bool OnMenuItemSelected(IMenuItem menuItem);
    }
}
