/*
 * Pushes operation state parameters for a plant document, identified by its Key, through the data
 * access layer chosen by the document's source path. The layer is created on first use and cached,
 * so repeated Update calls reuse it.
 */
using Melleren.Framework;
using Melleren.Common;
using static Melleren.Common.PlantDocumentData;
using Melleren.DataAccess;

namespace Melleren.Facade
{
    public class OperationStateParamManager
    {
        private PlantDocument _doc;
        private DataAccessBase _dataAccess;

        public OperationStateParamManager(PlantDocument doc)
        {
            _doc = doc;
        }

        private DataAccessBase DataAccess
        {
            get
            {
                if (_dataAccess == null)
                    _dataAccess = DataAccessBase.GetDataAccessLayer(_doc.SourcePath);
                return _dataAccess;
            }
        }

        public void Update()
        {
            DataAccess.UpdateOperationStateParams(_doc.Key);
        }
    }
}
