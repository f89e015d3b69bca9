/*
 * Gives views the MainViewModel through SimpleIoc. The static constructor registers the type once,
 * and Main returns the same shared instance on each read.
 */
using GalaSoft.MvvmLight.Ioc;

namespace DailyFictionLibrary
{
    public class ViewModelLocator
    {
        static ViewModelLocator()
        {
            SimpleIoc.Default.Register<DailyFictionLibrary.ViewModels.MainViewModel>();
        }

        public DailyFictionLibrary.ViewModels.MainViewModel Main
        {
            get
            {
                return SimpleIoc.Default.GetInstance<DailyFictionLibrary.ViewModels.MainViewModel>();
            }
        }

        public static void Cleanup()
        {
        }
    }
}
