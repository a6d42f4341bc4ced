/*
 * Registers the personal center, class space and class room modules with the application's object
 * builder. LibLoader creates one PersonalCenterFactory and adds named builders that return the
 * factory and the hosts it creates. The factory keeps one lazily created instance per module until
 * the matching Remove call or Dispose clears it.
 */
using System;
using DorlaTo.Platform.Core.App;
using DorlaTo.Common.ICore;
using DorlaTo.PersonalCenter.Module;
using System.Windows.Forms;
using DorlaTo.Personal.Module;

namespace DorlaTo.PersonalCenter
{
    public class LibLoader
    {
        //个人中心库
        private PersonalCenterFactory _factory = null;

        public LibLoader()
        {
            CreateFactory();
            // The builder lambdas capture this instance and read _factory each time they run, so
            // every named request goes through the same factory and its cached hosts.
            IObjectBuilder builder = MyApp.ServiceLocator.GetInstance<IObjectBuilder>();

            builder.AddBuilder<IObjectFactory>(() => {
                return _factory;
            }, "PersonalCenterFactory");

            builder.AddBuilder<DorlaTo.Platform.ICore.IHost>(() => {
                return _factory.CreatePersonalHost();
            }, "modulePersonal");

            builder.AddBuilder<DorlaTo.Platform.ICore.IHost>(() => {
                return _factory.CreateClassSpaceHost();
            }, "moduleClassSpace");

            builder.AddBuilder<DorlaTo.Platform.ICore.IHost>(() => {
                return _factory.CreateClassRoomHost();
            }, "moduleClassRoom");
        }

        private void CreateFactory()
        {
            // The null check keeps a second call from replacing a factory already handed to the
            // builder.
            if (_factory == null)
            {
                _factory = new PersonalCenterFactory();
            }
        }
    }

    public class PersonalCenterFactory : IObjectFactory, IDisposable
    {
        //个人中心
        private DorlaTo.Platform.ICore.IHost _personalHost = null;
        //班级空间
        private DorlaTo.Platform.ICore.IHost _classSpaceHost = null;
        //班级课堂
        private DorlaTo.Platform.ICore.IHost _classRoomHost = null;

        public DorlaTo.Platform.ICore.IHost CreatePersonalHost()
        {
            // Created on first request; later calls return the same instance until
            // RemovePersonalHost clears it.
            if (_personalHost == null)
            {
                _personalHost = new DorlaTo.Personal.Module.PersonalModule();
            }
            return _personalHost;
        }

        public void RemovePersonalHost()
        {
            _personalHost = null;
        }

        public DorlaTo.Platform.ICore.IHost CreateClassSpaceHost()
        {
            if (_classSpaceHost == null)
            {
                _classSpaceHost = new ClassSpaceModule();
            }
            return _classSpaceHost;
        }

        public void RemoveClassSpaceHost()
        {
            _classSpaceHost = null;
        }

        public DorlaTo.Platform.ICore.IHost CreateClassRoomHost()
        {
            if (_classRoomHost == null)
            {
                _classRoomHost = new ClassRoomModule();
            }
            return _classRoomHost;
        }

        public void RemoveClassRoomHost()
        {
            _classRoomHost = null;
        }

        /// <summary>
        /// Only clears the three cached references, so a Create call afterwards builds a fresh
        /// module.
        /// </summary>
        public void Dispose()
        {
            RemoveClassRoomHost();
            RemoveClassSpaceHost();
            RemovePersonalHost();
        }
    }

   
}
