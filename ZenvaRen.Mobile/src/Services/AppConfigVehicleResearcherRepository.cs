/*
 * Presents vehicles as one repository built from two stores: registrationsRepository holds the
 * ordered, capacity-limited list of registrations, and vehiclesRepository holds each vehicle's
 * details. Reads walk the registration list and look up the matching details, so membership and
 * order come from registrations alone. Adds save details first, then insert the registration,
 * evicting the last entry when the list is full. Removes and clears touch only the registration
 * list, and update events are taken from vehiclesRepository and filtered to listed vehicles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.VehicleResearcher;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels;

namespace ZenvaRen.Mobile.Services
{
    public class AppConfigVehicleResearcherRepository : IRepository<Vehicle>
    {
        private readonly Subject<Vehicle> itemAdded = new Subject<Vehicle>();
        private readonly Subject<ValueChangedEventArgs<Vehicle>> itemUpdated = new Subject<ValueChangedEventArgs<Vehicle>>();
        private readonly Subject<Vehicle> itemRemoved = new Subject<Vehicle>();

        private readonly IRepository<VehicleResearcherItem> registrationsRepository;
        private readonly IRepository<Vehicle> vehiclesRepository;

        public AppConfigVehicleResearcherRepository(IRepository<VehicleResearcherItem> registrationsRepository, IRepository<Vehicle> vehiclesRepository)
        {
            this.registrationsRepository = registrationsRepository;
            this.vehiclesRepository = vehiclesRepository;
        }

        /// <summary>
        /// New vehicles go to index 0, so the list runs most recently added first.
        /// </summary>
        public async Task<bool> Add(Vehicle item)
        {
            return await AddAtIndex(item, 0);
        }

        public async Task<bool> AddAtIndex(Vehicle item, int index)
        {
            VehicleResearcherItem existingRegistration = registrationsRepository.GetById(item.Registration);

            if (existingRegistration != null)
            {
                // When it is the only entry, moving it would change nothing, so only its details
                // are saved before the added event is raised.
                if (registrationsRepository.GetAll().Count == 1)
                {
                    bool detailsSaved = await vehiclesRepository.Upsert(item);

                    if (detailsSaved)
                    {
                        itemAdded.OnNext(item);
                    }

                    return detailsSaved;
                }

                // Taking the existing entry out before re-inserting moves it to the requested
                // index and frees its slot, so the capacity check below evicts nothing. For
                // example, with capacity 3 and [A, B, C], adding B gives [A, C] and then [B, A,
                // C].
                await registrationsRepository.Remove(existingRegistration);
            }

            // When the list is full, the entry at GetCapacity() - 1 is dropped. For example, with
            // capacity 3 and [A, B, C], adding D removes C and inserts D at index 0, giving [D, A,
            // B].
            if (registrationsRepository.GetRemainingCapacity() == 0 && item != null)
            {
                VehicleResearcherItem last = registrationsRepository.GetAll()[registrationsRepository.GetCapacity() - 1];

                await registrationsRepository.Remove(last);
            }

            if (item != null)
            {
                // If the registration insert fails, the upserted details stay in
                // vehiclesRepository, any entry removed above stays removed, and no added event is
                // raised.
                bool vehicleSaved = await vehiclesRepository.Upsert(item);

                if (!vehicleSaved)
                {
                    return false;
                }

                bool registrationSaved = await registrationsRepository.AddAtIndex(new VehicleResearcherItem(item.Registration), index);

                if (!registrationSaved)
                {
                    return false;
                }

                itemAdded.OnNext(item);

                return true;
            }

            return false;
        }

        public async Task<bool> Clear()
        {
            // The vehicles are read before clearing, because afterwards GetAll would find no
            // registrations and there would be nothing to report as removed.
            IList<Vehicle> vehicles = GetAll();

            bool cleared = await registrationsRepository.Clear();

            if (!cleared)
            {
                return false;
            }

            // Only the registration list was cleared; details stay in vehiclesRepository. One
            // removed event is raised per vehicle, in list order.
            foreach (Vehicle vehicle in vehicles)
            {
                itemRemoved.OnNext(vehicle);
            }

            return true;
        }

        public IList<Vehicle> GetAll()
        {
            IList<VehicleResearcherItem> registrations = registrationsRepository.GetAll();

            IEnumerable<Vehicle> registeredVehicles = registrations.Select(registration =>
            {
                return vehiclesRepository.GetById(registration.Registration).Clone();
            });

            return registeredVehicles.ToList();
        }

        public IObservable<IList<Vehicle>> GetAllObservable()
        {
            // A new list is built each time the registration list emits; a change to vehicle
            // details alone does not cause an emission.
            return registrationsRepository.GetAllObservable()
                .Select(registrations =>
                {
                    IEnumerable<Vehicle> registeredVehicles = registrations.Select(registration =>
                    {
                        return vehiclesRepository.GetById(registration.Registration).Clone();
                    });

                    return registeredVehicles.ToList();
                });
        }

        public Vehicle GetById(string id)
        {
            VehicleResearcherItem registration = registrationsRepository.GetById(id);

            // A vehicle whose details are stored but whose registration is not listed is reported
            // as absent.
            if (registration == null)
            {
                return null;
            }

            Vehicle vehicle = vehiclesRepository.GetById(id);

            return vehicle.Clone();
        }

        public IObservable<Vehicle> GetByIdObservable(string id)
        {
            return registrationsRepository.GetByIdObservable(id)
                .SelectMany(registration =>
                {
                    return vehiclesRepository.GetByIdObservable(registration.Registration)
                        .Select(vehicle =>
                        {
                            return vehicle.Clone();
                        });
                });
        }

        public int GetCapacity()
        {
            // Capacity figures come from vehiclesRepository, while eviction in AddAtIndex checks
            // registrationsRepository.
            return vehiclesRepository.GetCapacity();
        }

        public Vehicle GetFirstOrDefault()
        {
            VehicleResearcherItem registration = registrationsRepository.GetFirstOrDefault();

            if (registration == null)
            {
                return null;
            }

            Vehicle vehicle = vehiclesRepository.GetById(registration.Registration);

            return vehicle.Clone();
        }

        public IObservable<Vehicle> GetFirstOrDefaultObservable()
        {
            return registrationsRepository.GetFirstOrDefaultObservable()
                .SelectMany(registration =>
                {
                    return vehiclesRepository.GetByIdObservable(registration.Registration);
                });
        }

        public int GetRemainingCapacity()
        {
            return vehiclesRepository.GetRemainingCapacity();
        }

        public IObservable<Vehicle> ItemAddedObservable()
        {
            return itemAdded;
        }

        public IObservable<Vehicle> ItemRemovedObservable()
        {
            return itemRemoved;
        }

        public IObservable<ValueChangedEventArgs<Vehicle>> ItemUpdatedObservable()
        {
            // Only changes to vehicles whose registration is listed at the moment the change
            // arrives pass through.
            return vehiclesRepository.ItemUpdatedObservable()
                .Where(change => GetById(change.NewValue.Registration) != null);
        }

        public async Task<bool> Remove(Vehicle item)
        {
            // Only the registration entry is removed, and the details stay stored. The removed
            // event fires only when the removal succeeded.
            bool removed = await registrationsRepository.Remove(new VehicleResearcherItem(item.Registration));

            if (!removed)
            {
                return false;
            }

            itemRemoved.OnNext(item);

            return true;
        }

        public async Task<bool> Update(Vehicle item)
        {
            // The previous value is read before saving so the event can carry both values. It is
            // null when the registration is not listed.
            Vehicle oldItem = GetById(item.Registration);

            bool vehicleSaved = await vehiclesRepository.Update(item);

            if (!vehicleSaved)
            {
                return false;
            }

            itemUpdated.OnNext(new ValueChangedEventArgs<Vehicle>()
            {
                OldValue = oldItem,
                NewValue = item,
            });

            return true;
        }

        public async Task<bool> Upsert(Vehicle item)
        {
            // Existence is judged by the registration list, so a vehicle with stored details but
            // no listed registration goes through Add and lands at index 0.
            if (GetById(item.Registration) == null)
            {
                return await Add(item);
            }

            return await Update(item);
        }
    }
}
