// Stand-in for the calendar extender that the code names (SetCalendarExtenderFieldsReadOnly),
// which no registry here serves.
// Date boxes with the CSS class "calendar" are read-only: a click opens the browser's date
// picker and writes the chosen date as dd/mm/yyyy.
document.addEventListener('click', function (e) {
    var box = e.target;
    if (box.tagName !== 'INPUT' || !/(^| )calendar( |$)/.test(box.className)) return;
    var picker = document.createElement('input');
    picker.type = 'date';
    picker.style.position = 'absolute';
    picker.style.opacity = '0';
    box.parentNode.insertBefore(picker, box.nextSibling);
    picker.addEventListener('change', function () {
        var p = picker.value.split('-');
        if (p.length === 3) box.value = p[2] + '/' + p[1] + '/' + p[0];
        picker.parentNode.removeChild(picker);
    });
    if (picker.showPicker) picker.showPicker(); else picker.focus();
});
