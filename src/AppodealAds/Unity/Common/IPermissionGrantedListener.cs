namespace AppodealAds.Unity.Common
{
    public interface IPermissionGrantedListener
    {
        // Gets called once after writeExternalStorage permission to android device is called.
		void writeExternalStorageResponse(int result);
        // Gets called once after accessCoarseLocation permission to android device is called.
        void accessCoarseLocationResponse(int result);
    }
}
